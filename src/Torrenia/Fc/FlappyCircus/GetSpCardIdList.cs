/*
 * Copies a card id and its rate out of a response object into read-only properties.
 */
namespace Torrenia.Fc.FlappyCircus
{
    public class GetSpCardIdList
    {
        public class Response
        {
            public int id { get; private set; }
            public float rate { get; private set; }

        }

        public GetSpCardIdList(Response response)
        {
            this.ID = response.id;                                  //カードID
            this.Rate = response.rate;                       //排出率
        }

        public int ID { get; private set; }

        public float Rate { get; private set; }
    }
}
