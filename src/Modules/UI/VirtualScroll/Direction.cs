namespace Modules.UI.VirtualScroll {
    /// <summary>
    /// スクロールの方向を定義する
    /// </summary>
    public enum Direction {
        /// <summary>
        /// Vertical is 0 and is the default.
        /// </summary>
        Vertical,	// 垂直
        Horizontal	// 水平
    }

}
