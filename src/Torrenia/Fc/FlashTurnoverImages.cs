/*
 * Cross-fades through a set of images one at a time, skipping disabled ones. Initialize must come
 * after Start, since Start zeroes the count; it hides all enabled images but the first. Update
 * then fades the current image and moves on when its alpha reaches zero, provided two or more are
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Extensions;
using UniRx;
using Extensions.Serialize;

namespace Torrenia.Fc
{
    public class FlashTurnoverImages : MonoBehaviour
    {
        [SerializeField]
        private Image[] images;

        public float interval = 1f;
        private float normalize = -1f;

        private float time;

        private int imagesCount;
        private int maxCount;

        // Use this for initialization
        void Start()
        {
            // Turns seconds into a frame count: interval 1 gives an alpha step of 1/30 per frame,
            // about 30 frames per fade.
            interval *= 30f;
            normalize = -1f;
            time = 1f;
            imagesCount = 0;
            maxCount = 0;
        }

        public void Initialize()
        {
            int count = 0;
            foreach (var image in images)
            {
                if (image.enabled == false) continue;
                if (count != 0)
                {
                    image.color = new Color(1, 1, 1, 0);
                }
                ++count;
            }
            maxCount = count;
        }

        // Update is called once per frame
        void Update()
        {

            if (maxCount < 2) return;
            // Index is bounded by the array length, so disabled images in between are stepped
            // over.
            if (images[imagesCount].enabled == false)
            {
                ++imagesCount;
                if (imagesCount >= images.Length)
                {
                    imagesCount = 0;
                }
                return;
            }
            float delta = normalize / interval;
            images[imagesCount].color = new Color(1, 1, 1, time);

            time += delta;
            // While rising, alpha above 1 shows as fully opaque, so the climb to 1.5 holds the
            // image visible before it resets to 1 and fades down.
            if (time > 1.5f)
            {
                time = 1f;
                normalize *= -1f;
            }
            else if (time < 0f)
            {
                time = 0f;
                normalize *= -1f;
                ++imagesCount;
                if (imagesCount >= images.Length)
                {
                    imagesCount = 0;
                }
            }

        }
    }
}
