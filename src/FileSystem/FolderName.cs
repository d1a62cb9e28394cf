namespace EvdaRo.SharpPlus.FileSystem
{
    public enum FolderName
    {
        /// <summary>
        /// The user's folder of installed SharpPlus apps, grouped by author.
        /// </summary>
        UserSharpInstalled
    }
}
