namespace Client.Modules.Components.Models
{
    /// <summary>
    /// A list entry: a key and the value it stands for.
    /// </summary>
    public class KeyValueModel<TKey, TValue>
    {
        public KeyValueModel(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public TKey Key { get; }

        public TValue Value { get; }
    }
}
