/*
 * Exposes the MIOB object database through IManagMIOBDatabase by forwarding each call to the store
 * that MiobRuntime.Store() returns. The constructor opens the runtime with a root path. After
 * that, every member reads the mMioDatabase property, casts the store to IManagMIOBDatabase and
 * returns its result unchanged. Only SaveAllCMIOBs and the property getter catch exceptions; they
 * log them through the DEBUG_OUT-conditional OutLine helpers and rethrow. Defining DEBUG_OUT here
 * keeps those OutLine calls compiled into this file.
 */
#define DEBUG_OUT

using System;
using System.Diagnostics;

using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;

using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using MiobRuntime = MInfraIS2Mgmt.Runtime.MiobRuntime;
using C = MInfraIS2Mgmt.Runtime.c;

namespace MInfraIS2Mgmt.MIOBDatabase
{
    /// <summary>
    /// All members are explicit interface implementations, so callers can reach them only through
    /// an IManagMIOBDatabase reference, not through a ManagMIOBDatabaseImpl variable.
    /// </summary>
    public sealed class ManagMIOBDatabaseImpl: Welvetro.MInfraIS2.IManagMIOBDatabase
    {
        public ManagMIOBDatabaseImpl( string DatabaseRootPath )
        {
            // Opening the runtime in the constructor means Open has already run with this root
            // path before any interface member can call MiobRuntime.Store(). An exception from
            // Open is not caught, so construction fails and no instance is returned.
            MiobRuntime.Instance().Open( DatabaseRootPath );
        }

        #region IManagMIOBDatabase Member

        /// <summary>
        /// This is the only forwarding member with its own exception handling. If the store or the
        /// cast fails, the getter logs first and then this method logs the same exception again.
        /// </summary>
        void IManagMIOBDatabase.SaveAllCMIOBs()
        {
            try
            {
                ( (IManagMIOBDatabase)mMioDatabase ).SaveAllCMIOBs();
            }
            catch ( Exception ex )
            {
                OutLine( ex, C.af( 1 ) );
                // Rethrowing lets the caller see the failure even when DEBUG_OUT logging is
                // compiled in. Saving is never reported as successful after an exception.
                throw ( ex );
            }
        }

        //:CMIOB_TR64Router
        CMIOB_TR64Router IManagMIOBDatabase.GetOrCreateCMIOB_TR64Router( string deviceIp )
        {
            // Like every forwarder below, this reads mMioDatabase fresh, so each call goes back to
            // MiobRuntime.Store(). Whatever the store returns, including null, goes straight to
            // the caller; this class adds no checks, copies or caching.
            CMIOB_TR64Router ret = ( (IManagMIOBDatabase)mMioDatabase ).GetOrCreateCMIOB_TR64Router( deviceIp );
            return (ret);
        }

        CMIOB_TR64Router IManagMIOBDatabase.FindCMIOB_TR64Router( string deviceIp )
        {
            CMIOB_TR64Router ret = ( (IManagMIOBDatabase)mMioDatabase ).FindCMIOB_TR64Router( deviceIp );
            return (ret);
        }

        CMIOB_TR64Router[ ] IManagMIOBDatabase.GetCMIOB_TR64RouterList()
        {
            // List results are the store's own arrays, passed through as they are. Whether they
            // are snapshots depends on the store's implementation.
            CMIOB_TR64Router[ ] ret = ( (IManagMIOBDatabase)mMioDatabase ).GetCMIOB_TR64RouterList();
            return (ret);
        }

        // CMIOB_WLanBssid
        CMIOB_WLanBssid IManagMIOBDatabase.GetOrCreateCMIOB_WLanBssid( MACAddress bssid, string ssidAlias )
        {
            CMIOB_WLanBssid ret = ( (IManagMIOBDatabase)mMioDatabase ).GetOrCreateCMIOB_WLanBssid( bssid, ssidAlias );
            return (ret);
        }

        CMIOB_WLanBssid IManagMIOBDatabase.FindCMIOB_WLanBssid( MACAddress bssid, string ssidAlias )
        {
            CMIOB_WLanBssid ret = ( (IManagMIOBDatabase)mMioDatabase ).FindCMIOB_WLanBssid( bssid, ssidAlias );
            return (ret);
        }

        CMIOB_WLanBssid[ ] IManagMIOBDatabase.GetCMIOB_WLanBssidList()
        {
            CMIOB_WLanBssid[ ] ret = ( (IManagMIOBDatabase)mMioDatabase ).GetCMIOB_WLanBssidList();
            return (ret);
        }

        /// <summary>
        /// Both keys go to the store in the same order as received. The key types are taken from
        /// the interface signature as they stand.
        /// </summary>
        CMIOB_IPMac IManagMIOBDatabase.GetOrCreateCMIOB_IPMac( MACAddress ipAddr, MACAddress macAddr )
        {
            CMIOB_IPMac ret = ( (IManagMIOBDatabase)mMioDatabase ).GetOrCreateCMIOB_IPMac( ipAddr, macAddr );
            return (ret);
        }

        CMIOB_IPMac IManagMIOBDatabase.FindCMIOB_IPMac( MACAddress ipAddr, MACAddress macAddr )
        {
            CMIOB_IPMac ret = ( (IManagMIOBDatabase)mMioDatabase ).FindCMIOB_IPMac( ipAddr, macAddr );
            return (ret);
        }

        /// <summary>
        /// This one takes the IP as a string and returns an array, so a single address can match
        /// several IP/MAC entries held by the store.
        /// </summary>
        CMIOB_IPMac[ ] IManagMIOBDatabase.FindCMIOB_IPMac4IP( string ipAddress )
        {
            CMIOB_IPMac[ ] ret = ( (IManagMIOBDatabase)mMioDatabase ).FindCMIOB_IPMac4IP( ipAddress );
            return (ret);
        }

        CMIOB_IPMac[ ] IManagMIOBDatabase.GetCMIOB_IPMacList()
        {
            CMIOB_IPMac[ ] ret = ( (IManagMIOBDatabase)mMioDatabase ).GetCMIOB_IPMacList();
            return (ret);
        }

        CMIOB_Adapter[ ] IManagMIOBDatabase.GetCMIOB_AdapterList()
        {
            CMIOB_Adapter[ ] ret = ( (IManagMIOBDatabase)mMioDatabase ).GetCMIOB_AdapterList();
            return (ret);
        }

        CMIOB_Adapter IManagMIOBDatabase.GetOrCreateCMIOB_Adapter( string aliasName )
        {
            CMIOB_Adapter ret = ( (IManagMIOBDatabase)mMioDatabase ).GetOrCreateCMIOB_Adapter( aliasName );
            return (ret);
        }

        CMIOB_Adapter IManagMIOBDatabase.FindCMIOB_Adapter( string aliasName )
        {
            CMIOB_Adapter ret = ( (IManagMIOBDatabase)mMioDatabase ).FindCMIOB_Adapter( aliasName );
            return (ret);
        }

        /// <summary>
        /// Adapters can be looked up either by alias name (FindCMIOB_Adapter) or by Guid here. Both
        /// paths are resolved by the store, not by this class.
        /// </summary>
        CMIOB_Adapter IManagMIOBDatabase.FindCMIOB_Adapter2Guid( Guid guid )
        {
            CMIOB_Adapter ret = ( (IManagMIOBDatabase)mMioDatabase ).FindCMIOB_Adapter2Guid( guid );
            return (ret);
        }

        CMIOB_ComputerExtended IManagMIOBDatabase.GetOrCreateCMIOB_ComputerExtended( Guid id )
        {
            CMIOB_ComputerExtended ret = ( (IManagMIOBDatabase)mMioDatabase ).GetOrCreateCMIOB_ComputerExtended( id );
            return (ret);
        }

        CMIOB_ComputerExtended IManagMIOBDatabase.FindCMIOB_ComputerExtended( Guid id )
        {
            CMIOB_ComputerExtended ret = ( (IManagMIOBDatabase)mMioDatabase ).FindCMIOB_ComputerExtended( id );
            return (ret);
        }

        CMIOB_ComputerExtended[ ] IManagMIOBDatabase.GetCMIOB_ComputerExtendedList()
        {
            CMIOB_ComputerExtended[ ] ret = ( (IManagMIOBDatabase)mMioDatabase ).GetCMIOB_ComputerExtendedList();
            return (ret);
        }

        // CMIOB_Connection
        CMIOB_Connection IManagMIOBDatabase.FindCMIOB_Connection( ConnectionType type, string name )
        {
            CMIOB_Connection ret = ( (IManagMIOBDatabase)mMioDatabase ).FindCMIOB_Connection( type, name );
            return (ret);
        }

        CMIOB_Connection IManagMIOBDatabase.GetOrCreateCMIOB_Connection( ConnectionType type, string name )
        {
            CMIOB_Connection ret = ( (IManagMIOBDatabase)mMioDatabase ).GetOrCreateCMIOB_Connection( type, name );
            return (ret);
        }

        CMIOB_Connection[ ] IManagMIOBDatabase.GetCMIOB_ConnectionList()
        {
            CMIOB_Connection[ ] ret = ( (IManagMIOBDatabase)mMioDatabase ).GetCMIOB_ConnectionList();
            return (ret);
        }

        CMIOB_RASEntry IManagMIOBDatabase.FindCMIOB_RASEntry( Guid rasEntryId )
        {
            CMIOB_RASEntry ret = ( (IManagMIOBDatabase)mMioDatabase ).FindCMIOB_RASEntry( rasEntryId );
            return (ret);
        }

        CMIOB_RASEntry IManagMIOBDatabase.GetOrCreateCMIOB_RASEntry( Guid rasEntryId )
        {
            CMIOB_RASEntry ret = ( (IManagMIOBDatabase)mMioDatabase ).GetOrCreateCMIOB_RASEntry( rasEntryId );
            return (ret);
        }

        CMIOB_RASEntry[ ] IManagMIOBDatabase.GetCMIOB_RASEntryList()
        {
            CMIOB_RASEntry[ ] ret = ( (IManagMIOBDatabase)mMioDatabase ).GetCMIOB_RASEntryList();
            return (ret);
        }

        //:CMIOB_UPnPDevice
        CMIOB_UPnPDevice IManagMIOBDatabase.FindCMIOB_UPnPDevice( string uuId )
        {
            CMIOB_UPnPDevice ret = ( (IManagMIOBDatabase)mMioDatabase ).FindCMIOB_UPnPDevice( uuId );
            return (ret);
        }

        CMIOB_UPnPDevice IManagMIOBDatabase.GetOrCreateCMIOB_UPnPDevice( string uuId )
        {
            CMIOB_UPnPDevice ret = ( (IManagMIOBDatabase)mMioDatabase ).GetOrCreateCMIOB_UPnPDevice( uuId );
            return (ret);
        }

        CMIOB_UPnPDevice[ ] IManagMIOBDatabase.GetCMIOB_UPnPDeviceList()
        {
            CMIOB_UPnPDevice[ ] ret = ( (IManagMIOBDatabase)mMioDatabase ).GetCMIOB_UPnPDeviceList();
            return (ret);
        }

        //:CMIOB_MedienCenter
        CMIOB_MedienCenter IManagMIOBDatabase.FindCMIOB_MedienCenter( string ipAddr )
        {
            CMIOB_MedienCenter ret = ( (IManagMIOBDatabase)mMioDatabase ).FindCMIOB_MedienCenter( ipAddr );
            return (ret);
        }

        CMIOB_MedienCenter IManagMIOBDatabase.GetOrCreateCMIOB_MedienCenter( string ipAddr )
        {
            CMIOB_MedienCenter ret = ( (IManagMIOBDatabase)mMioDatabase ).GetOrCreateCMIOB_MedienCenter( ipAddr );
            return (ret);
        }

        CMIOB_MedienCenter[ ] IManagMIOBDatabase.GetCMIOB_MedienCenterList()
        {
            CMIOB_MedienCenter[ ] ret = ( (IManagMIOBDatabase)mMioDatabase ).GetCMIOB_MedienCenterList();
            return (ret);
        }

        //----------------------------------------------------
        // CMIOB_WLanProfile
        CMIOB_WLanProfile IManagMIOBDatabase.FindCMIOB_WLanProfile( string bssidKey, string ssid )
        {
            CMIOB_WLanProfile ret = ( (IManagMIOBDatabase)mMioDatabase ).FindCMIOB_WLanProfile( bssidKey, ssid );
            return (ret);
        }

        CMIOB_WLanProfile IManagMIOBDatabase.GetOrCreateCMIOB_WLanProfile( string bssidKey, string ssid )
        {
            CMIOB_WLanProfile ret = ( (IManagMIOBDatabase)mMioDatabase ).GetOrCreateCMIOB_WLanProfile( bssidKey, ssid );
            return (ret);
        }

        CMIOB_WLanProfile[ ] IManagMIOBDatabase.GetCMIOB_WLanProfileList()
        {
            CMIOB_WLanProfile[] ret = ( (IManagMIOBDatabase)mMioDatabase ).GetCMIOB_WLanProfileList();
            return (ret);
        }
        #endregion

        #region IManagState-Members
        /// <summary>
        /// CleanUp and the state queries also delegate. Any state this interface reports belongs to
        /// the store object, not to this wrapper, which has no fields.
        /// </summary>
        void IManagMIOBDatabase.CleanUp()
        {
            ( (IManagMIOBDatabase)mMioDatabase ).CleanUp();
        }

        Welvetro.MInfraIS2.ManagerState IManagMIOBDatabase.GetState()
        {
            Welvetro.MInfraIS2.ManagerState ret = ( (IManagMIOBDatabase)mMioDatabase ).GetState();
            return (ret);
        }

        /// <summary>
        /// The doSetup flag goes through unchanged; what setup it triggers is decided by the
        /// store's GetAlive.
        /// </summary>
        Welvetro.MInfraIS2.ManagerState IManagMIOBDatabase.GetAlive( bool doSetup )
        {
            Welvetro.MInfraIS2.ManagerState ret = ( (IManagMIOBDatabase)mMioDatabase ).GetAlive( doSetup );
            return (ret);
        }
        #endregion

        /// <summary>
        /// The getter holds no cached reference, so each access asks MiobRuntime for the current
        /// store. The cast to IManagMIOBDatabase at each call site throws InvalidCastException if
        /// the store object does not also implement that interface. Outside SaveAllCMIOBs, such a
        /// cast failure is not logged here.
        /// </summary>
        private IMioDatabase4Signal mMioDatabase
        {
            get {
                try
                {
                    // If Store() throws, the exception is logged with the C.af( 12136 ) text and
                    // rethrown, so every forwarder fails with it.
                    return ( MiobRuntime.Store() );
                }
                catch ( Exception ex )
                {
                    OutLine( ex, C.af( 12136 ) );
                    throw( ex );
                }
            }
        }

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are compiled only where
        /// DEBUG_OUT is defined. When they are dropped, their argument expressions, including the
        /// C.af lookups, are not evaluated either.
        /// </summary>
        [Conditional( "DEBUG_OUT" )]
        private void OutLine( Exception ex, string outText )
        {
            // Builds one message from two C.af texts around outText, a line break, and the full
            // ex.ToString() output with its stack trace. It then passes the message to the
            // single-string overload.
            OutLine( C.af( 1619 ) + outText + C.af( 1646 ) + Environment.NewLine + ex.ToString() );
        }
        [Conditional( "DEBUG_OUT" )]
        private void OutLine( string outText )
        {
            // Prefixes every line with the C.af( 12163 ) text before writing through
            // OutputHelper.WriteLine. This is also conditional, so with DEBUG_OUT undefined
            // nothing in this class writes output.
            OutputHelper.WriteLine( C.af( 12163 ) + outText );
        }
    }
}
