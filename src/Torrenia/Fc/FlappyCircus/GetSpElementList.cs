namespace Torrenia.Fc.FlappyCircus
{
    public class GetSpElementList
    {
        public class Response
        {
            public int type { get; private set; }
            public float rate { get; private set; }

        }

        public GetSpElementList(Response response)
        {
            // The integer is cast straight to CardElement.Element with no range check, so it must
            // follow the enum's numbering.
            this.Element = (CardElement.Element)response.type;      //カードタイプ（1.クール　2.ハート　3.ジャンプ）
            this.Rate = response.rate;                       //排出率
        }

        public CardElement.Element Element { get; private set; }

        public float Rate { get; private set; }
    }
}
