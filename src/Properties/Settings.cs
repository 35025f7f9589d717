/*
 * Typed access to the program's stored settings, built on ApplicationSettingsBase. One
 * synchronized instance, reached through Default, is shared by all callers. User-scoped properties
 * hold the saved country marker position and code, the user id and the details of the VPN server
 * last connected. Each one reads and writes the base class indexer under a key equal to its own
 * name and casts the stored object back to its type. Application-scoped properties have getters
 * only and hold the three service addresses.
 */
namespace DordaVel.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.6.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Created once, when the class is first used. Synchronized wraps the instance so that
        /// reads and writes through the indexer from several threads are serialized.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// An instance created separately here loads and keeps its own values, apart from the
        /// shared one behind Default.
        /// </summary>
        public Settings() {
        }
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
        
        /// <summary>
        /// Returns the same synchronized instance on every call. Changed values stay in memory
        /// until the base class Save method writes the user-scoped ones to the per-user config.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Stored as a double. The indexer key must match the property name exactly, or the base
        /// class throws because no such setting exists.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double localCountryTop {
            get {
                // When no user value exists, the default text "0" is converted to the double 0.0,
                // so the cast never sees a string.
                return ((double)(this["localCountryTop"]));
            }
            set {
                this["localCountryTop"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double localCountryLeft {
            get {
                return ((double)(this["localCountryLeft"]));
            }
            set {
                this["localCountryLeft"] = value;
            }
        }
        
        /// <summary>
        /// Both the key and the property start with a capital L, unlike most settings here. The
        /// lookup is by exact name, so renaming only one side breaks it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LocalCountryCode {
            get {
                // The default is the empty string, so callers get "" rather than null before any
                // value is written.
                return ((string)(this["LocalCountryCode"]));
            }
            set {
                this["LocalCountryCode"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string connectedVPNIp {
            get {
                return ((string)(this["connectedVPNIp"]));
            }
            set {
                this["connectedVPNIp"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string userId {
            get {
                return ((string)(this["userId"]));
            }
            set {
                this["userId"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string connectedCountryCode {
            get {
                return ((string)(this["connectedCountryCode"]));
            }
            set {
                this["connectedCountryCode"] = value;
            }
        }
        
        /// <summary>
        /// ServersScreen compares this value with each server title to tint the saved server. It
        /// treats the literal "Best Server" as meaning no specific server.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string connectedCountryTitle {
            get {
                return ((string)(this["connectedCountryTitle"]));
            }
            set {
                this["connectedCountryTitle"] = value;
            }
        }
        
        /// <summary>
        /// connectedVPNAddress, connectedVPNUserName, connectedVPNPassword, connectedVPNPsk and
        /// connectedVPNTitle together describe one saved server. They are separate keys, so
        /// updating only some of them leaves a mix of old and new values.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string connectedVPNAddress {
            get {
                return ((string)(this["connectedVPNAddress"]));
            }
            set {
                this["connectedVPNAddress"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string connectedVPNUserName {
            get {
                return ((string)(this["connectedVPNUserName"]));
            }
            set {
                this["connectedVPNUserName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string connectedVPNPassword {
            get {
                return ((string)(this["connectedVPNPassword"]));
            }
            set {
                this["connectedVPNPassword"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string connectedVPNPsk {
            get {
                return ((string)(this["connectedVPNPsk"]));
            }
            set {
                this["connectedVPNPsk"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string connectedVPNTitle {
            get {
                return ((string)(this["connectedVPNTitle"]));
            }
            set {
                this["connectedVPNTitle"] = value;
            }
        }
        
        /// <summary>
        /// The three service addresses are application-scoped: read-only, and set in
        /// DordaVel.exe.config.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.metrics.example/session2")]
        public string sessionUrl {
            // There is no setter. The value comes from config and cannot be assigned through this
            // class at run time.
            get {
                return ((string)(this["sessionUrl"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.vpnbackend.example/backend2")]
        public string backendUrl {
            get {
                return ((string)(this["backendUrl"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://ip-api.com/json")]
        public string geoIpUrl {
            // Read the same way as the other two addresses. When config lacks the entry, the
            // default attribute above supplies the value.
            get {
                return ((string)(this["geoIpUrl"]));
            }
        }
    }
}
