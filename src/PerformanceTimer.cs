using System.Diagnostics;

namespace WIFI_M01_Tool
{
    /// <summary>
    /// Times the serial receive work; myComLibAPI stops it when the port closes.
    /// </summary>
    class PerformanceTimer
    {
        private Stopwatch watch = new Stopwatch();

        public void Stop()
        {
            watch.Stop();
        }
    }
}
