using UnityEngine;

//通知情報の画像の大きさを指定された幅か高さに合わせて求める
public class CreateNoticeImageSpecificSize
{
    //WIDTH:幅を指定 HEIGHT:高さを指定 NONE:画像そのままの大きさ
    public enum Type
    {
        NONE,
        WIDTH,
        HEIGHT,
    }

    public float width { get; private set; }
    public float height { get; private set; }

    /// <summary>
    /// The side not given keeps the image's aspect ratio. A null image gives 0x0.
    /// </summary>
    public CreateNoticeImageSpecificSize(Type type, int length, Sprite image)
    {
        if (image == null || image.rect.width <= 0 || image.rect.height <= 0)
        {
            return;
        }
        width = image.rect.width;
        height = image.rect.height;
        switch (type)
        {
            case Type.WIDTH:
                height = height * length / width;
                width = length;
                break;
            case Type.HEIGHT:
                width = width * length / height;
                height = length;
                break;
        }
    }
}
