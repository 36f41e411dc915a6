/*
 * One shared proxy whose ConnectController reads the Mars controller list into Equipments,
 * throwing IOException and leaving Equipments null when no list exists.
 */
using System.IO;
using Stubs;

namespace SI.MarsProxy.Mars
{
    public class LCTMarsServerProxy
    {
        public static readonly LCTMarsServerProxy Instance = new LCTMarsServerProxy();

        public string[] Equipments;

        public void ConnectController()
        {
            Equipments = ControllerServer.Find("MARS");
            if (Equipments == null)
            {
                throw new IOException("Mars server not running");
            }
        }
    }
}
