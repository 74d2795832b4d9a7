namespace App.Shell
{
    /// <summary>
    /// The shell's hidden resource strings under the name MainWindow2.xaml.cs uses: the same id space as
    /// <see cref="StringTable"/>, a string is given as its id's decimal text.
    /// </summary>
    internal static class ResourceStrings
    {
        public static string jd(int id)
        {
            return StringTable.Get(id);
        }
    }
}
