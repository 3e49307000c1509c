/*
 * Holds VoIP settings as plain data in three sealed classes. CInfoEx stores a minimum length, a
 * maximum length and an allowed-characters string for each of eight fields. CSetVoIPEntryEx stores
 * the values of one entry, along with a table index and a registrar port.
 * ValidateVoIPEntryResponse stores a numeric result and an info string. No setter checks its value
 * or compares it with another, so any limits or rules must be enforced by the caller. All three
 * classes follow the same dispose pattern, and their release step does nothing.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace FENLENOR.InternetGatewayDevice.X_VoIP {
    /// <summary>
    /// Each of the eight field groups is a triple of min count, max count and allowed characters,
    /// stored independently. Nothing ties a triple together, so the class is a container and never
    /// validates anything itself.
    /// </summary>
    public sealed class CInfoEx
    : IDisposable {
        /// <summary>
        /// No member keeps min at or below max. Setting min to 10 and max to 4 stores both values
        /// unchanged.
        /// </summary>
        private uint numberMinChars;
        private uint numberMaxChars;
        /// <summary>
        /// Stays null until assigned, because no getter or constructor turns null into an empty
        /// string.
        /// </summary>
        private string numberAllowedChars;
        private uint usernameMinChars;
        private uint usernameMaxChars;
        private string usernameAllowedChars;
        private uint passwordMinChars;
        private uint passwordMaxChars;
        private string passwordAllowedChars;
        private uint registrarMinChars;
        private uint registrarMaxChars;
        private string registrarAllowedChars;
        private uint areaCodeMinChars;
        private uint areaCodeMaxChars;
        private string areaCodeAllowedChars;
        private uint stunServerMinChars;
        private uint stunServerMaxChars;
        private string stunServerAllowedChars;
        private uint providerMinChars;
        private uint providerMaxChars;
        private string providerAllowedChars;
        private uint anbieternameMinChars;
        private uint anbieternameMaxChars;
        private string anbieternameAllowedChars;

        /// <summary>
        /// Assigns nothing, so every uint field starts at 0 and every string field starts as null.
        /// </summary>
        public CInfoEx() {
        }

        /// <summary>
        /// Has an empty body, so disposing leaves every field as it was and the properties can
        /// still be read afterward.
        /// </summary>
        private void ReleaseResources() {
        }

        /// <summary>
        /// Category groups the property under "X_VoIP" in a PropertyGrid. DefaultValue is only
        /// designer metadata, and the getter returns the stored field rather than that value.
        /// </summary>
        [DefaultValue("")]
        [Category("X_VoIP")]
        public uint NewVoIPNumberMinChars {
            get {
                return this.numberMinChars;
            }
            // Stores any uint from 0 to 4294967295 without a check, and the same holds for every
            // uint setter in this file.
            set {
                this.numberMinChars = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public uint NewVoIPNumberMaxChars {
            get {
                return this.numberMaxChars;
            }
            set {
                this.numberMaxChars = value;
            }
        }

        /// <summary>
        /// The string is stored by reference as given, including null or empty, and nothing checks
        /// its characters.
        /// </summary>
        [Category("X_VoIP")]
        [DefaultValue("")]
        public string NewVoIPNumberAllowedChars {
            get {
                return this.numberAllowedChars;
            }
            set {
                this.numberAllowedChars = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public uint NewVoIPUsernameMinChars {
            get {
                return this.usernameMinChars;
            }
            set {
                this.usernameMinChars = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public uint NewVoIPUsernameMaxChars {
            get {
                return this.usernameMaxChars;
            }
            set {
                this.usernameMaxChars = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public string NewVoIPUsernameAllowedChars {
            get {
                return this.usernameAllowedChars;
            }
            set {
                this.usernameAllowedChars = value;
            }
        }

        /// <summary>
        /// This triple follows the same independent min/max/allowed pattern as the number fields,
        /// with no cross-check against the other groups.
        /// </summary>
        [Category("X_VoIP")]
        [DefaultValue("")]
        public uint NewVoIPPasswordMinChars {
            get {
                return this.passwordMinChars;
            }
            set {
                this.passwordMinChars = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public uint NewVoIPPasswordMaxChars {
            get {
                return this.passwordMaxChars;
            }
            set {
                this.passwordMaxChars = value;
            }
        }

        [DefaultValue("")]
        [Category("X_VoIP")]
        public string NewVoIPPasswordAllowedChars {
            get {
                return this.passwordAllowedChars;
            }
            set {
                this.passwordAllowedChars = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public uint NewVoIPRegistrarMinChars {
            get {
                return this.registrarMinChars;
            }
            set {
                this.registrarMinChars = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public uint NewVoIPRegistrarMaxChars {
            get {
                return this.registrarMaxChars;
            }
            set {
                this.registrarMaxChars = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public string NewVoIPRegistrarAllowedChars {
            get {
                return this.registrarAllowedChars;
            }
            set {
                this.registrarAllowedChars = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public uint NewVoIPAreaCodeMinChars {
            get {
                return this.areaCodeMinChars;
            }
            set {
                this.areaCodeMinChars = value;
            }
        }

        [DefaultValue("")]
        [Category("X_VoIP")]
        public uint NewVoIPAreaCodeMaxChars {
            get {
                return this.areaCodeMaxChars;
            }
            set {
                this.areaCodeMaxChars = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public string NewVoIPAreaCodeAllowedChars {
            get {
                return this.areaCodeAllowedChars;
            }
            set {
                this.areaCodeAllowedChars = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public uint NewVoIPSTUNServerMinChars {
            get {
                return this.stunServerMinChars;
            }
            set {
                this.stunServerMinChars = value;
            }
        }

        [DefaultValue("")]
        [Category("X_VoIP")]
        public uint NewVoIPSTUNServerMaxChars {
            get {
                return this.stunServerMaxChars;
            }
            set {
                this.stunServerMaxChars = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public string NewVoIPSTUNServerAllowedChars {
            get {
                return this.stunServerAllowedChars;
            }
            set {
                this.stunServerAllowedChars = value;
            }
        }

        [DefaultValue("")]
        [Category("X_VoIP")]
        public uint NewVoIPProviderMinChars {
            get {
                return this.providerMinChars;
            }
            set {
                this.providerMinChars = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public uint NewVoIPProviderMaxChars {
            get {
                return this.providerMaxChars;
            }
            set {
                this.providerMaxChars = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public string NewVoIPProviderAllowedChars {
            get {
                return this.providerAllowedChars;
            }
            set {
                this.providerAllowedChars = value;
            }
        }

        /// <summary>
        /// The Anbietername triple sits beside the provider triple, and no code links their limits.
        /// </summary>
        [Category("X_VoIP")]
        [DefaultValue("")]
        public uint NewVoIPAnbieternameMinChars {
            get {
                return this.anbieternameMinChars;
            }
            set {
                this.anbieternameMinChars = value;
            }
        }

        [DefaultValue("")]
        [Category("X_VoIP")]
        public uint NewVoIPAnbieternameMaxChars {
            get {
                return this.anbieternameMaxChars;
            }
            set {
                this.anbieternameMaxChars = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public string NewVoIPAnbieternameAllowedChars {
            get {
                return this.anbieternameAllowedChars;
            }
            set {
                this.anbieternameAllowedChars = value;
            }
        }

        /// <summary>
        /// Only the public Dispose calls this, always with true. No finalizer is declared, so the
        /// false path is never taken by the code here. MarshalAs marks the flag as a one-byte
        /// boolean when it is marshaled.
        /// </summary>
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                this.ReleaseResources();
            }
        }

        /// <summary>
        /// Calls Dispose(true) and then SuppressFinalize. Because the release step is empty,
        /// calling this repeatedly has no further effect.
        /// </summary>
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Holds the values for one entry together with a table index. Like CInfoEx, it only stores
    /// what it is given and never checks the values against any CInfoEx limits.
    /// </summary>
    public sealed class CSetVoIPEntryEx
    : IDisposable {
        /// <summary>
        /// Defaults to 0 until set, and the setter accepts any uint.
        /// </summary>
        private uint tableIndex;
        private string number;
        private string username;
        /// <summary>
        /// Held as an ordinary string. ReleaseResources touches no field, so the value is still in
        /// the field after Dispose.
        /// </summary>
        private string password;
        private string registrar;
        /// <summary>
        /// This is a uint with no range check, so a value such as 70000 is stored as given.
        /// </summary>
        private uint registrarPort;
        private string stunServer;
        private string provider;

        /// <summary>
        /// The empty constructor leaves the index and port at 0 and every string at null.
        /// </summary>
        public CSetVoIPEntryEx() {
        }

        [DefaultValue("")]
        [Category("X_VoIP")]
        public uint NewVoIPTableIndex {
            get {
                return this.tableIndex;
            }
            set {
                this.tableIndex = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public string NewVoIPNumber {
            get {
                return this.number;
            }
            set {
                this.number = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public string NewVoIPUsername {
            get {
                return this.username;
            }
            set {
                this.username = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public string NewVoIPPassword {
            get {
                return this.password;
            }
            set {
                this.password = value;
            }
        }

        [DefaultValue("")]
        [Category("X_VoIP")]
        public string NewVoIPRegistrar {
            get {
                return this.registrar;
            }
            set {
                this.registrar = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public uint NewVoIPRegistrarPort {
            get {
                return this.registrarPort;
            }
            set {
                this.registrarPort = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public string NewVoIPSTUNServer {
            get {
                return this.stunServer;
            }
            set {
                this.stunServer = value;
            }
        }

        [Category("X_VoIP")]
        [DefaultValue("")]
        public string NewVoIPProvider {
            get {
                return this.provider;
            }
            set {
                this.provider = value;
            }
        }

        /// <summary>
        /// Has an empty body, so Dispose changes no field of the entry.
        /// </summary>
        private void ReleaseResources() {
        }

        /// <summary>
        /// This is the same pattern as in CInfoEx: reached only through the public Dispose with
        /// disposing set to true.
        /// </summary>
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                this.ReleaseResources();
            }
        }

        /// <summary>
        /// Runs the protected overload and then removes the object from finalization, even though
        /// no finalizer is declared.
        /// </summary>
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Exposes public fields instead of properties, so callers read and write them directly with no
    /// accessor in between.
    /// </summary>
    public sealed class ValidateVoIPEntryResponse
    : IDisposable {
        /// <summary>
        /// Carries the info text as a plain field, which is null until someone assigns it.
        /// </summary>
        [DefaultValue("")]
        [Category("X_VoIP")]
        public string NewVoIPValidateEntryResultInfo;
        /// <summary>
        /// Holds the numeric result, which is 0 until assigned, and no code here gives meaning to
        /// particular values.
        /// </summary>
        [Category("X_VoIP")]
        [DefaultValue("")]
        public uint NewVoIPValidateEntryResult;

        /// <summary>
        /// Sets neither field, so a new response carries a null info string and a result of 0.
        /// </summary>
        public ValidateVoIPEntryResponse() {
        }

        /// <summary>
        /// Has an empty body, so disposing the response leaves both public fields readable.
        /// </summary>
        private void ReleaseResources() {
        }

        /// <summary>
        /// Calls the release step only when disposing is true, which is the only value the public
        /// Dispose passes.
        /// </summary>
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                this.ReleaseResources();
            }
        }

        /// <summary>
        /// Calls Dispose(true) and suppresses finalization, matching the other two classes, and it
        /// can be called more than once without any effect.
        /// </summary>
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
