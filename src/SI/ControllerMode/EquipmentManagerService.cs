/*
 * Keeps the shared list of known controllers, each tagged with the server label and address that
 * reported it. Every read and write locks the list, and readers get a copy, so callers can
 * enumerate it while scans replace entries.
 */
using System.Collections.Generic;
using System.Linq;
using Singleton;

namespace SI.ControllerMode
{
    public class Equipment
    {
        public string Name;
        public string Server;
        public string Address;
        public bool IsLct;
    }

    public class EquipmentManagerService : AbstractService<EquipmentManagerService>
    {
        readonly List<Equipment> _equipments = new List<Equipment>();

        public List<Equipment> Equipments
        {
            get
            {
                lock (_equipments)
                {
                    return _equipments.ToList();
                }
            }
        }

        public void SetControllers(string server, string address, string[] names, bool isLct = false)
        {
            lock (_equipments)
            {
                // Entries are replaced, not appended: an empty names array clears that server and
                // address, and a repeated report doesn't duplicate; e.g. Mars at M3 reporting
                // S1;S2 twice leaves two entries.
                _equipments.RemoveAll(e => e.Server == server && e.Address == address);
                _equipments.AddRange(names.Select(n => new Equipment { Name = n, Server = server, Address = address, IsLct = isLct }));
            }
        }

        public void ClearControllerReceiverCardMars()
        {
            lock (_equipments)
            {
                _equipments.RemoveAll(e => e.Server == "Mars");
            }
        }
    }
}
