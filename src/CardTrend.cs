using System.Collections.Generic;

//カードタイプ
public class CardTrend
{
	//カードタイプ
	public enum TrendTypeList
	{
		None = 0,//なし
		Precocious = 1,//早熟
		Default = 2,//普通
		Bansei = 3,//晩成
	}


	//カードタイプ倍率
	private static readonly Dictionary<int, float> _trendList = new Dictionary<int, float>(){
		{0,0},
		{1,0.7f},
		{2,1.0f},
		{3,1.5f},
	};
	
	/// <summary>
	/// タイプの倍率を取得（存在しなければ0）
	/// </summary>
	public static float getTrend(int type)
	{
		if(! _trendList.ContainsKey(type)){ return 0f; }
		return _trendList[type];
	}
}
