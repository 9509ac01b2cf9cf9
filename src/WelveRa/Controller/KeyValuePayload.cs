/*
 * An immutable key and value pair, both set once in the constructor and exposed only through
 * getters.
 */
namespace WelveRa.Controller
{
    public class KeyValuePayload<TKey, TValue>
    {
        public KeyValuePayload(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public TKey Key { get; }

        public TValue Value { get; }
    }
}
