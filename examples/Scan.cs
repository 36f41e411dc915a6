/*
 * Starts scans for the first two command-line arguments, waits one second, then prints each known
 * equipment's server, address and name.
 */
#:project ../src/SI/SI.csproj
using Singleton;

NormalSingleton<Discovery.Discovery>.Instance.DoScan(args[0]);
NormalSingleton<Discovery.DiscoveryUServer>.Instance.DoScan(args[1]);
Thread.Sleep(1000);
foreach (var equipment in NormalSingleton<SI.ControllerMode.EquipmentManagerService>.Instance.Equipments)
{
    Console.WriteLine($"{equipment.Server} {equipment.Address} {equipment.Name}");
}
