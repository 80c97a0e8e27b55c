/*
 * One dropped item with its display name and count; AddNum raises the count when the same item
 * drops again.
 */
namespace Torrenia.Fc.Communication
{
	public class DropItemInfo
	{
		public DropItemInfo(ItemInfo item, string name, int num)
		{
			Item = item;
			Name = name;
			Num = num;
		}


		public ItemInfo Item { get; private set; }


		public string Name { get; private set; }


		public int Num { get; private set; }


		public void AddNum(int num)
		{
			Num += num;
		}
	}
}
