/*
 * Settings data: the component list plus two obsolete Netfabb paths that LoadComponents uses as
 * defaults.
 */
using System.Collections.Generic;

namespace WelbeTia.Integration.Server
{
    public class SettingsProperties
    {
        [System.Obsolete]
        public string NetfabbExecutable;
        [System.Obsolete]
        public string NetfabbInputDirectory;
        public List<RSComponent> Components = new();
    }
}
