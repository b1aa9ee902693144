namespace SyroLio.Data
{
    public enum StorageType
    {
        /// <summary>
        /// The application's persistent data folder.
        /// </summary>
        Documents
    }
}
