using Welvetro.MInfraIS2.Info;

namespace MVShared.MView
{
    /// <summary>Converts the network category reported by the service into the view's category.</summary>
    public static class ConnectionCategoryHelper
    {
        public static VMConnectionCategory ConvertNetworkCategory2VMConnectionCategory(NetworkCategory networkCategory)
        {
            switch (networkCategory)
            {
                case NetworkCategory.Public:
                    return VMConnectionCategory.Public;
                case NetworkCategory.Private:
                    return VMConnectionCategory.Private;
                case NetworkCategory.DomainAuthenticated:
                    return VMConnectionCategory.Domain;
                default:
                    return VMConnectionCategory.Unknown;
            }
        }
    }
}
