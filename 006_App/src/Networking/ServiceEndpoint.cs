/*
 * Stores a service endpoint address as a Uri under the lock held in lockThreadStaticWsUri. Reads
 * return wsUri once it is set, and wsUriLcl otherwise. Writes take a Uri as it is or parse a
 * non-empty string; any other input is logged through tsaOutputDebugString and leaves the stored
 * value unchanged.
 */
using System;
using System.ServiceModel;

namespace Networking {
    internal sealed class ServiceEndpoint : EndpointBase {
        internal object EndpointAddress {
            get {
                lock(lockThreadStaticWsUri) {
                    if (null != wsUri) {return wsUri;}
                    return wsUriLcl;
                }
            }
            set {
                lock(lockThreadStaticWsUri) {
                    if (null != value) {
                        if(value is Uri) {wsUri = value as Uri;} 
                        else if (value is String){
                            if (!String.IsNullOrEmpty(value as String)) {
                                try {
                                    // A string that does not parse, such as "not a uri", throws
                                    // UriFormatException here; it is logged, and the earlier wsUri
                                    // stays in place.
                                    wsUri = new Uri(value as String);
                                }
                                catch (ArgumentException e) {tsaOutputDebugString(Messages.GetString(1) + e.ToString());}
                                catch (UriFormatException e) {
                                    tsaOutputDebugString(Messages.GetString(1) + e.ToString());}
                            } else tsaOutputDebugString(Messages.GetString(104));
                        }
                        else tsaOutputDebugString(Messages.GetString(211) + EndpointAddress.ToString());
                    }
                    else tsaOutputDebugString(Messages.GetString(343) + EndpointAddress.ToString());
				}
			}
        }
    }
} // namespace Networking
