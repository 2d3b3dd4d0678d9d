// Stand-in for GameSparks.Core.GSData: the key/value data of a GameSparks response, here only as its JSON text.
using System.Collections.Generic;
using System.Text.Json;

namespace GameSparks.Core
{
    public class GSData
    {
        private readonly IDictionary<string, object> data;

        public GSData(IDictionary<string, object> data)
        {
            this.data = data;
        }

        public string JSON
        {
            get { return JsonSerializer.Serialize(data); }
        }
    }
}
