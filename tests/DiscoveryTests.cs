/*
 * Tests controller discovery by publishing lists through the environment variables
 * ControllerServer.Find reads, running scans and checking the shared equipment list. Results are
 * polled or awaited with five-second limits. All tests share the same singletons and process
 * environment, so entries left by one test stay visible to the next.
 */
using System;
using System.Linq;
using System.Threading;
using Discovery;
using Singleton;
using SI.ControllerMode;
using SI.ControllerMode.Event;
using SI.ControllerNetworkLayer;
using Xunit;
using static SI.ControllerMode.Enum.CustomEventEnum;

public class DiscoveryTests
{
    static readonly Discovery.Discovery Discovery = NormalSingleton<Discovery.Discovery>.Instance;

    /// <summary>
    /// Passing null deletes the variable, so Find returns null and the server looks down.
    /// </summary>
    static void Serve(string server, string names)
    {
        Environment.SetEnvironmentVariable(server + "_CONTROLLERS", names);
    }

    static void WaitFor(string server, string address, string names)
    {
        // Names for one server and address are joined with semicolons in list order, so "" means
        // none remain; e.g. S1 and S2 give "S1;S2".
        Assert.True(SpinWait.SpinUntil(() => string.Join(";", NormalSingleton<EquipmentManagerService>.Instance.Equipments.Where(e => e.Server == server && e.Address == address).Select(e => e.Name)) == names, 5000));
    }

    static void ScanMars(Action scan)
    {
        ManualResetEventSlim finished = new ManualResetEventSlim();
        CustomEventHandler handler = e => finished.Set();
        // Listening starts before scan() so a quick LCTFinished isn't missed; Wait returns false
        // after 5000 ms.
        Discovery.AddEventListener(LCTFinished, handler);
        scan();
        Assert.True(finished.Wait(5000));
        Discovery.RemoveEventListener(LCTFinished, handler);
    }

    [Fact]
    public void DoScanKeepsXserverAndMarsControllers()
    {
        Serve("XSERVER", "X1");
        Serve("MARS", "S1;S2");
        ScanMars(() => Discovery.DoScan());
        WaitFor("Mars", null, "S1;S2");
        WaitFor("Xserver", null, "X1");
    }

    [Fact]
    public void MarsScanFlagsLctAndClearsWhenServerIsDown()
    {
        Serve("MARS", "S1;S2");
        ScanMars(() => Discovery.DoScanLCT("M3", true));
        // Two entries, one per name in S1;S2, each with address M3 and the LCT flag.
        Assert.Equal(2, NormalSingleton<EquipmentManagerService>.Instance.Equipments.Count(e => e.Server == "Mars" && e.Address == "M3" && e.IsLct));
        Serve("MARS", null);
        ScanMars(() => NormalSingleton<DiscoveryMars>.Instance.DoScan("M3"));
        // With no list published, address M3 must end up with no names.
        WaitFor("Mars", "M3", "");
    }

    [Fact]
    public void RemovedListenerHearsNoMoreScans()
    {
        int heard = 0;
        CustomEventHandler handler = e => heard++;
        Discovery.AddEventListener(LCTFinished, handler);
        Assert.True(Discovery.RemoveEventListener(LCTFinished, handler));
        // The pair is already gone, so the second removal returns false.
        Assert.False(Discovery.RemoveEventListener(LCTFinished, handler));
        ScanMars(() => Discovery.DoScanLCT());
        Assert.Equal(0, heard);
    }

    [Fact]
    public void XserverScanReadsTheListAgainUntilStopped()
    {
        DiscoveryXserver xserver = NormalSingleton<DiscoveryXserver>.Instance;
        Serve("XSERVER", "X1;X2");
        xserver.DoScan();
        WaitFor("Xserver", null, "X1;X2");
        Serve("XSERVER", "X2;X3");
        xserver.DoScan();
        WaitFor("Xserver", null, "X2;X3");
        xserver.StopScan();
        Assert.False(NormalSingleton<XxControllerScanService>.Instance.IsServiceStarted);
    }

    [Fact]
    public void UServerScanKeepsEachIpsControllers()
    {
        Serve("USERVER", "U1;U2");
        NormalSingleton<DiscoveryUServer>.Instance.DoScan("127.0.0.1");
        WaitFor("UServer", "127.0.0.1", "U1;U2");
        Serve("USERVER", null);
        NormalSingleton<UService>.Instance.DoScan("127.0.0.2");
        // A scan at another IP must leave the first IP's entries untouched.
        WaitFor("UServer", "127.0.0.1", "U1;U2");
    }
}
