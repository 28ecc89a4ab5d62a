// Replacement for the maker's XUtils library (not served by any registry): a key with its value.
namespace XUtils.Collections
{
    public class KeyAndValue<K, V>
    {
        public K Key { get; set; }
        public V Value { get; set; }
    }
}
