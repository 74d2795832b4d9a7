namespace EVRELIO.WELDATEC.Framework.PL.Controller
{
    /// <summary>
    /// Help topic keys of the shell's dialogs.
    /// </summary>
    public static class HelpTopicConstants
    {
        public const string PERANGKAP_CARI_GANTI_INISIALISASI = "PERANGKAP_CARI_GANTI_INISIALISASI";
    }
}
