/*
 * Carries one string result as a public field, with the same dispose pattern as the other response
 * classes. Disposing reaches an empty release step, so the object holds no resource and stays
 * readable afterwards.
 */
namespace FENLENOR.WANDevice.WANConnectionDevice.WANPPPConnection
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Diagnostics;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;

    public sealed class X_GetUserNamePwdHashResponse : IDisposable
    {
        [Category("WANPPPConnection"), DefaultValue("")]
        public string NewUserNamePwdHash;

        private void ReleaseResources()
        {
        }

        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseResources();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
