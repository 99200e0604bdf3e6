/*
 * Holds what DevicesListener knows after one device event. It records whether a matching device is
 * recorded as connected and a PhoneVersion picked from the last seen entry's Service. It also
 * holds this event's matched PnP entry, which may be null.
 */
using CalrezaClient;
namespace BLLCommon
{
  public  class DeviceConnectInfo
    {
        private bool? _iscreated;

        public bool? IsCreated
        {
            get { return _iscreated; }
            set { _iscreated = value; }
        }
        private PhoneVersion _pPhoneVersion;

        public PhoneVersion PhoneVersion
        {
            get { return _pPhoneVersion; }
            set { _pPhoneVersion = value; }
        }
        private PnPEntityInfo _pnpinfo;

        public PnPEntityInfo PNPInfo
        {
            get { return _pnpinfo; }
            set { _pnpinfo = value; }
        }


    }
}
