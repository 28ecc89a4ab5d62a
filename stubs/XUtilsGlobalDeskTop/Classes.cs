// Replacement for the maker's XUtils library (not served by any registry): a key and value pair
// for XML files (elements "key" and "value").
namespace XUtils.Classes
{
    public class KeyValuePair
    {
        public string key;
        public string value;
    }
}
