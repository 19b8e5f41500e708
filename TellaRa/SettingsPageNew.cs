namespace TellaRa
{
    // LanroLix Web 2.0 settings: SettingsPage's fields and checks, with the server stored as "tmweb"
    public class SettingsPageNew : SettingsPage
    {
        /// <summary>
        /// The server code "tmweb" marks LanroLix Web 2.0 wherever the stored Settings.Server is
        /// compared.
        /// </summary>
        public SettingsPageNew() : base("tmweb")
        {
        }
    }
}
