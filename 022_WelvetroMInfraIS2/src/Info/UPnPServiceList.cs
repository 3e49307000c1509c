/*
 * Holds the services a UPnP device offers and reconciles them with a newer list, matching on Id
 * without regard to case. Merge keeps and updates existing services that have a match, drops the
 * rest, appends unmatched source services and swaps in a new array. The bool it returns is what
 * UPnPEmbeddedDevice's MergeObject counts as a change. UPnPService carries one service's Id, type
 * identifier and three URL fields and merges them field by field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Runtime.Serialization;

namespace Welvetro.MInfraIS2.Info
{
    [Serializable]
    [DataContract]
    public sealed class UPnPServiceList
    {
        public UPnPServiceList()
        {
            Services = null;
        }

        [DataMember(Order = 1)]
        public UPnPService[] Services { get; set; }

        public override string ToString()
        {
            if (Services != null)
            {
                StringBuilder data = new StringBuilder();
                // Only each service's Id is printed, and each segment closes the bracket opened
                // before it.
                data.Append("service count [" + Services.Length.ToString());
                foreach (UPnPService service in Services)
                {
                    if (service != null)
                        data.Append("]; service description [" + service.Id);
                    else
                        data.Append("]; null service list member;");
                }
                return data.ToString();
            }
            return "null";
        }

        public bool Merge(UPnPServiceList source)
        {
            bool ret_val = false;

            if (source != null)
            {
                if (source.Services == null && Services != null)
                {
                    // source.Services is null here, so the existing services are cleared.
                    Services = source.Services;
                    ret_val = true;
                }
                else if (source.Services != null && Services == null)
                {
                    // Shares the source's array instead of copying it.
                    Services = source.Services;
                    ret_val = true;
                }
                else if (source.Services == null && Services == null)
                {
                    //...nothing to do
                }
                else
                {
                    List<UPnPService> services = new List<UPnPService>();

                    int rc = 0;

                    // An existing service that is absent from the source is left out of the result
                    // and counts as a change.
                    foreach (UPnPService running_srv in Services)
                    {
                        // Each existing service merges only with the first source service of the
                        // same Id. Source duplicates beyond the first are ignored, since the
                        // append pass below also finds them among the existing services.
                        foreach (UPnPService new_srv in source.Services)
                        {
                            if (running_srv.DBEqual(new_srv))
                            {
                                rc = running_srv.Merge(new_srv);

                                if (rc != 0)
                                    ret_val = true;

                                services.Add(running_srv);

                                break;
                            }
                        }
                    }

                    // At most one entry per existing service is added above, so a shorter list
                    // means services were dropped. Example: existing [s1, s2] and source [S1] keep
                    // s1, drop s2 and return true.
                    if (services.Count < Services.Length)
                        ret_val = true;

                    foreach (UPnPService new_srv in source.Services)
                    {
                        bool found = false;

                        // Tests against the original services, so an appended service is never
                        // merged with another appended one.
                        foreach (UPnPService running_srv in Services)
                        {
                            if (new_srv.DBEqual(running_srv))
                            {
                                found = true;
                                break;
                            }
                        }

                        if (!found)
                        {
                            services.Add(new_srv);
                            ret_val = true;
                        }
                    }

                    Services = services.ToArray();
                }
            }
            else if (Services != null)
            {
                Services = null;
                ret_val = true;
            }

            return ret_val;
        }
    }

    [Serializable]
    [DataContract]
    public sealed class UPnPService : IDBHelper<UPnPService>
    {
        public UPnPService()
        {
        }

        [DataMember(Order = 1)]
        public string Id { get; set; }

        [DataMember(Order = 2)]
        public string ServiceTypeIdentifier { get; set; }

        [DataMember(Order = 3)]
        public string SCPDURL { get; set; }

        [DataMember(Order = 4)]
        public string ControlURL { get; set; }

        [DataMember(Order = 5)]
        public string EventSubURL { get; set; }

        public override string ToString()
        {
            StringBuilder data = new StringBuilder();
            data.Append("Service class [" + this.Id + "], " +
                "service type [" + this.ServiceTypeIdentifier + "], " +
                "service SCPD URL [" + this.SCPDURL + "], " +
                "service control URL [" + this.ControlURL + "], " +
                "service eventing URL [" + this.EventSubURL + "]");
            return data.ToString();
        }

        /// <summary>
        /// Id is the identity: two null Ids match, a null and a non-null never do, and otherwise
        /// the ordinal comparison ignores case; source must not be null.
        /// </summary>
        public bool DBEqual(UPnPService source)
        {
            if (Id == null && source.Id == null)
                return true;

            if (Id != null && source.Id == null)
                return false;

            if (Id == null && source.Id != null)
                return false;

            return Id.Equals(source.Id, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Id is left unchanged because it is the key, so the existing casing stays. The four other
        /// fields go through CMIOB_BaseOb.MergeValue, which adds to ret_val by reference, and any
        /// nonzero result marks the service list as changed.
        /// </summary>
        public int Merge(UPnPService source)
        {
            int ret_val = 0;

            ServiceTypeIdentifier = CMIOB_BaseOb.MergeValue(ServiceTypeIdentifier, source.ServiceTypeIdentifier, ref ret_val);
            SCPDURL = CMIOB_BaseOb.MergeValue(SCPDURL, source.SCPDURL, ref ret_val);
            ControlURL = CMIOB_BaseOb.MergeValue(ControlURL, source.ControlURL, ref ret_val);
            EventSubURL = CMIOB_BaseOb.MergeValue(EventSubURL, source.EventSubURL, ref ret_val);

            return ret_val;
        }
    }
}
