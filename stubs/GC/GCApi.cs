// Stand-in for the GC server API's GCApi: the request action and answer types of purchase verification.
public class GCApi
{
    public class ApiActions
    {
        public class GCBaseRequestActions
        {
        }

        public class IOSPurchaseVerifcationRequestAction : GCBaseRequestActions
        {
        }

        public class GCIOSPurchaseVeryficationRequestData
        {
            public bool isFullVersion;
        }
    }
}
