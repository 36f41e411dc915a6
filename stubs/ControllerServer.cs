// Stand-in for the Mars server, the Xserver and the UServer, which these machines lack.
using System;

namespace Stubs
{
    public static class ControllerServer
    {
        public static string[] Find(string server)
        {
            return Environment.GetEnvironmentVariable(server + "_CONTROLLERS")?.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
