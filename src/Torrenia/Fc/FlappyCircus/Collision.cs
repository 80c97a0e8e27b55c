/*
 * Pure geometry tests that check a circle against another circle or against an axis-aligned
 * rectangle.
 */
namespace Torrenia.Fc.FlappyCircus
{
    using Extensions;
    using UnityEngine;

    /// <summary>
    /// 当たり判定を取るクラス.
    /// </summary>
    public static class Collision
    {
        /// <summary>
        /// 当たり判定を取る.
        /// </summary>
        /// <param name="circle1">円の情報</param>
        /// <param name="circle2">円の情報</param>
        /// <returns>true:当たったfalse:当たってない</returns>
        public static bool CheckCollision(Circle2D circle1, Circle2D circle2)
        {
            // Compares the squared centre distance with the squared radius sum, which avoids a
            // square root. Touching counts as a hit: centres (0,0) and (3,4) with radii 2 and 3
            // give 25 <= 25, which is true.
            return ((circle2.Center.x - circle1.Center.x) * (circle2.Center.x - circle1.Center.x)) + ((circle2.Center.y - circle1.Center.y) * (circle2.Center.y - circle1.Center.y)) <= (circle1.Radius + circle2.Radius) * (circle1.Radius + circle2.Radius);
        }

        /// <summary>
        /// 当たり判定を取る.
        /// </summary>
        /// <param name="circle">円の情報</param>
        /// <param name="rect">四角の情報</param>
        /// <returns>true:当たったfalse:当たってない</returns>
        public static bool CheckCollision(Circle2D circle, Rectangle2D rect)
        {
            //  矩形内で最も近い位置
            var neatestX = Mathf.Clamp(circle.Center.x, rect.xMin, rect.xMax);
            // Clamping the centre into the rectangle gives the rectangle's nearest point, so a
            // centre inside it yields distance 0. Here touching does not count: centre (5,1) with
            // radius 2 against x 0 to 3 gives nearest point (3,1) and distance 2, which is not <
            // 2, so the result is false.
            var neatestY = Mathf.Clamp(circle.Center.y, rect.yMin, rect.yMax);
            var centerNearestPos = new Vector2(neatestX, neatestY);
            var distance = Vector2.Distance(centerNearestPos, circle.Center);
            return distance < circle.Radius;
        }
    }
}
