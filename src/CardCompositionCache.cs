/*
 * Wraps the global Cache for the composition screens under fixed keys. The setters store the base
 * card type, the process type, the selected user card ID and the card and equipment list
 * responses. The getters read these back and fall back to CARD, CARD_CIRCLE_CLONING, 0 or null
 * when a key is absent. The remove methods clear the two type keys, so later getters return those
 * defaults.
 */
using System;

/**
 * カード合成のキャッシュ操作、取得用
 *
 * @class
 */
public class CardCompositionCache
{
    /**
     * カード合成で使用するベースカードの種別を取得する
     *
     * @return Defs.CardType 対象のベースカードの種別
     */
    public static Defs.CardType getCardType()
    {
        var obj = Cache.getInstance().get( DefsCache.CardCompo.SELECT_CARD_TYPE ); 
        // The cast unboxes, so the stored value must be a Defs.CardType, which is what setCardType
        // stores.
        return  ( obj != null ) ? ( Defs.CardType )obj : Defs.CardType.CARD;
    }

    /**
     * カードの合成、限界突破、再錬を区別する
     *
     * @return Defs.CompoProcessType 対象の種別
     */
    public static Defs.CompoProcessType getCompoProcessType()
    {
        var obj = Cache.getInstance().get( DefsCache.CardCompo.SELECT_TYPE ); 
        return  ( obj != null ) ? ( Defs.CompoProcessType )obj : Defs.CompoProcessType.CARD_CIRCLE_CLONING;
    }

	/**
	 * ベースカードの種別をキャッシュから削除する
	 */
	public static void removeCardType()
	{
		Cache.getInstance().remove( DefsCache.CardCompo.SELECT_CARD_TYPE );
	}

	/**
	 * カードの合成、限界突破、再錬の区別をキャッシュから削除する
	 */
	public static void removeCompoProcessType()
	{
		Cache.getInstance().remove( DefsCache.CardCompo.SELECT_TYPE );
	}

	/**
	 * 合成時のユーザーの所持カードIDを取得する
	 *
	 * @return int
	 */
	public static int getSelectUserCardId()
	{
		var obj = Cache.getInstance().get( DefsCache.CardCompo.SELECT_USER_CARD_ID ); 
	    // Returns 0 when no ID is stored, and the cast needs a boxed int, which is what
	    // setBaseCardJsonObj stores.
	    return  ( obj != null ) ? ( int )obj : 0;
	}

	/**
	 * 合成時のユーザーの装備IDを取得する
	 *
	 * @return int
	 */
	public static int getSelectUserEquipmentId()
	{
		// Returns 0 when the key is absent, and any stored value must be a boxed int.
		var obj = Cache.getInstance().get( DefsCache.CardCompo.SELECT_USER_EQUIPMENT_ID ); 
	    return  ( obj != null ) ? ( int )obj : 0;
	}
	
	/**
	 * ユーザーの所持カード一覧取得時の通信結果を取得する
	 * @return ApiResult
	 */
	public static ApiResult getUserCardApiResult()
	{
		var obj = Cache.getInstance().get( DefsCache.CardCompo.USER_CARD_API_CALL_RESULT ); 
	    return  ( obj != null ) ? ( ApiResult )obj : null;
	}

	public static ApiResult getUserEquipmentApiResult()
	{
		var obj = Cache.getInstance().get( DefsCache.CardCompo.USER_EQUIPMENT_API_RESULT );
		return ( obj != null ) ? ( ApiResult ) obj : null;
	}

    /**
	 * 合成時のベースカードが武器・防具かどうかを設定
	 *
     * @param Defs.CardType カードタイプ
     * @return なし
     */
	 public static void setCardType( Defs.CardType cardType )
	 {
	 	// A value outside the enum, such as an out-of-range int cast to it, is ignored and leaves
	 	// any earlier value in place.
	 	if ( Enum.IsDefined( typeof( Defs.CardType ), cardType ) ) {
            Cache.getInstance().set( DefsCache.CardCompo.SELECT_CARD_TYPE, cardType );
	 	}
	 }

	/**
	 * カードの合成、限界突破、再錬を区別
	 *
     * @param {Defs.CompoProcessType} compoProcessType 区別フラグ
     * @return {void} なし
     */
	 public static void setCompoProcessType( Defs.CompoProcessType compoProcessType )
	 {
	 	if ( Enum.IsDefined( typeof( Defs.CompoProcessType ), compoProcessType ) ) {
            Cache.getInstance().set( DefsCache.CardCompo.SELECT_TYPE, compoProcessType );
	 	}
	 }

	/**
	 * ベースとして選択したカードを設定する
	 *
	 * @param {int} userCardId ベースカードのID
	 * @return {void} なし
	 */
	
	 public static void setBaseCardJsonObj( int userCardId )
	 {
        // Stores the plain user card ID that getSelectUserCardId reads and replaces any earlier
        // one.
        Cache.getInstance().set( DefsCache.CardCompo.SELECT_USER_CARD_ID, userCardId );
	 }
	
	/**
	 * ユーザーの所持カード一覧取得時の通信結果を設定する
	 *
	 * @param {ApiResult}
	 */ 
    public static void setUserCardApiCallResult( ApiResult apiResult )
    {
        // A null result is ignored, so the previously cached response stays.
        if ( apiResult != null ) {
            Cache.getInstance().set( DefsCache.CardCompo.USER_CARD_API_CALL_RESULT, apiResult );
        }
    }

    public static void setUserEquipmentApiCallResult( ApiResult apiResult )
    {
        // As with cards, a null result is ignored and the earlier equipment response stays.
        if ( apiResult != null ) {
            Cache.getInstance().set( DefsCache.CardCompo.USER_EQUIPMENT_API_RESULT, apiResult );
        }
    }
}
