using Newtonsoft.Json;

namespace Launcher.Common.DeepLinking
{
    /// <summary>
    /// The deep link that a later start hands to the running launcher of the same product.
    /// </summary>
    public class NotifyMessage
    {
        public string Product { get; set; }

        public string DeepLinkArgument { get; set; }

        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }

        public static NotifyMessage Deserialize(string json)
        {
            return JsonConvert.DeserializeObject<NotifyMessage>(json);
        }
    }
}
