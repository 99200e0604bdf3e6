/*
 * Watches WMI device events with a query polled every second. For events that pass its filters it
 * raises DeviceConnected with the raw arguments and DeviceConnectEvent with derived info. Each
 * event's device ID is looked up in USB.AllPnPEntities, and WPConnect checks the same list for a
 * matching device. The event's MOF text then decides whether the event is dropped. PNPInfo,
 * LastPnpInfo and isWPConnectAlready carry state from one event to the next, and the static
 * DetcPnpInfo keeps the last entry WPConnect matched. Handlers should be attached before Start.
 */
using System;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;

namespace BLLCommon
{
    public class DevicesListener
    {

        private readonly ManagementEventWatcher _watcher;
        public PnPEntityInfo PNPInfo;
        public PnPEntityInfo LastPnpInfo;
        public bool isWPConnectAlready;
        public static PnPEntityInfo DetcPnpInfo;
        public event EventArrivedEventHandler DeviceConnected;
        private static readonly Guid _deviceClassGuid;
        public event EventHandler<DeviceConnectEventArgs> DeviceConnectEvent;

        public DevicesListener()
        {
            WqlEventQuery query = new WqlEventQuery(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1132),eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1184));
            query.WithinInterval = new TimeSpan(0, 0, 1);//以秒为单位，查询间隔

            _watcher = new ManagementEventWatcher(query);
            _watcher.EventArrived += (s, e) =>

            {
                // The embedded object from lookup 1260 supplies the ID matched against
                // PNPDeviceID. Events with no ID stop before any state changes.
                var instance = e.NewEvent.Properties[eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1260)].Value as ManagementBaseObject;

                var deviceId = (string)instance.Properties[eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1292)].Value;

                var eventText = e.NewEvent.GetText(TextFormat.Mof);

                if (deviceId == null) return;

                var list = USB.AllPnPEntities;
                // LastPnpInfo takes the previous event's match first and is replaced only by a
                // non-null new match. So when this ID has no entry, it still holds the earlier
                // match, which may itself be null.
                LastPnpInfo = PNPInfo;
                PNPInfo = list.Where(i => i.PNPDeviceID == deviceId).FirstOrDefault();
                if (PNPInfo != null)
                    LastPnpInfo = PNPInfo;


                // Filters run in this order. Text with lookup 1318 returns while a device matches,
                // and otherwise clears isWPConnectAlready. Text with lookup 1368 is dropped once
                // the flag is set. Text with lookup 1418 is dropped when nothing matches. Text
                // with lookup 1468 with a match sets the flag. For example, a 1468 event with a
                // match raises with IsCreated true, and a later 1368 event is then dropped.
                var connected = WPConnect(list);
                if (eventText.Contains(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1318)))
                {
                    if (connected == false)
                        isWPConnectAlready = false;
                    else
                        return;
                }

                if (eventText.Contains(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1368)) && isWPConnectAlready)
                    return;

                if (connected == false && eventText.Contains(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1418)))
                    return;

                if (connected && eventText.Contains(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1468)))
                    isWPConnectAlready = true;

                if (DeviceConnected != null)
                    DeviceConnected(this, e);

                if (DeviceConnectEvent != null)
                {
                    DeviceConnectEventArgs DeviceConnectInfomation = new DeviceConnectEventArgs();
                    // PhoneVersion is V7 only when LastPnpInfo exists and its Service equals
                    // lookup 1518. In every other case, including a null LastPnpInfo, it is V8.
                    DeviceConnectInfomation.DeviceConnectInfo = new DeviceConnectInfo()
                    {
                        IsCreated = isWPConnectAlready,
                        PhoneVersion = LastPnpInfo != null ?
                                LastPnpInfo.Service == eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1518) ? CalrezaClient.PhoneVersion.V7 : CalrezaClient.PhoneVersion.V8 : CalrezaClient.PhoneVersion.V8,
                        PNPInfo = PNPInfo
                    };
                    DeviceConnectEvent(this, DeviceConnectInfomation);
                }
            };
        }

        public void Start()
        {
            _watcher.Start();
        }

        public void Stop()
        {
            // A COMException from the watcher is ignored; any other exception still propagates.
            // Dispose below does the same.
            try
            {
                _watcher.Stop();
            }
            catch (COMException)
            {
            }
        }

        /// <summary>
        /// 释放USB连接监听对象
        /// </summary>
        public void Dispose()
        {
            try
            {
                _watcher.Dispose();
            }
            catch (COMException)
            {
            }
        }

        /// <summary>
        /// 移动设备已连接
        /// </summary>
        /// <param name="pf">所有外围设备集</param>
        /// <returns>在pf中已检查出是否连接</returns>
        public static bool WPConnect(PnPEntityInfo[] pf)
        {

            // Returns true at the first non-null entry whose PNPDeviceID contains any of three
            // lookup strings and whose Service equals either of two others, and stores that entry
            // in DetcPnpInfo. Otherwise it returns false and leaves DetcPnpInfo as it was. A null
            // PNPDeviceID on an entry makes Contains throw.
            foreach (PnPEntityInfo pnpEntityInfo in pf)
            {
                if (null != pnpEntityInfo)
                {
                    if (pnpEntityInfo.PNPDeviceID.Contains(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1534))
                        || pnpEntityInfo.PNPDeviceID.Contains(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1554))
                        || pnpEntityInfo.PNPDeviceID.Contains(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1574)))

                        if (eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1594).Equals(pnpEntityInfo.Service) || eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1618).Equals(pnpEntityInfo.Service))
                        {
                            DetcPnpInfo = pnpEntityInfo;
                            return true;
                        }
                }

            }
            return false;
        }


        static DevicesListener()
        {
            // Guid's constructor throws if the lookup string is not in GUID form, which fails the
            // first use of the type.
            _deviceClassGuid = new Guid(eaXE654cib43x2Dtvl.ULgfh1o5KqsA5nE1QM.sCCRwcxri(1634));
            DetcPnpInfo = null;
        }
    }
}
