/*
 * Feeds controller lists into EquipmentManagerService, keyed by a server label and an address:
 * Xserver entries use a null address, Mars entries the device name, UServer entries the IP.
 * XxControllerScanService runs the Xserver read on a background thread and sets a started flag;
 * UServerService returns the current UServer list.
 */
using System.Threading;
using Singleton;
using SI.ControllerMode;
using Stubs;

namespace SI.ControllerNetworkLayer
{
    public class XxControllerInfoService : AbstractService<XxControllerInfoService>
    {
        public void StartService()
        {
            // A missing list becomes an empty array, which clears the earlier Xserver entries
            // instead of throwing.
            NormalSingleton<EquipmentManagerService>.Instance.SetControllers("Xserver", null, ControllerServer.Find("XSERVER") ?? new string[0]);
        }

        public void StopService()
        {
            NormalSingleton<EquipmentManagerService>.Instance.SetControllers("Xserver", null, new string[0]);
        }

        public void ComplateConnectAllControllerEventHandler(string[] equipments, string deviceName, bool isLct)
        {
            NormalSingleton<EquipmentManagerService>.Instance.SetControllers("Mars", deviceName, equipments, isLct);
        }

        public void ComplateConnectAllUServerController(string[] controllers, string ip)
        {
            NormalSingleton<EquipmentManagerService>.Instance.SetControllers("UServer", ip, controllers);
        }
    }

    public class XxControllerScanService : AbstractService<XxControllerScanService>
    {
        public bool IsServiceStarted;

        public void StartScan()
        {
            IsServiceStarted = true;
            // A background thread won't keep the process alive after the main thread ends.
            new Thread(NormalSingleton<XxControllerInfoService>.Instance.StartService) { IsBackground = true }.Start();
        }

        public void StopScan()
        {
            IsServiceStarted = false;
        }
    }

    public class UServerService : AbstractService<UServerService>
    {
        public string[] GetControllerList()
        {
            return ControllerServer.Find("USERVER") ?? new string[0];
        }
    }
}
