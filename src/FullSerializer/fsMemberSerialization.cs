namespace FullSerializer
{
    /// <summary>
    /// How members in the type should be serialized.
    /// </summary>
    public enum fsMemberSerialization
    {
        /// <summary>
        /// Ordinals 0 to 2 follow declaration order.
        /// </summary>
        OptIn,
        OptOut,
        Default
    }
}
