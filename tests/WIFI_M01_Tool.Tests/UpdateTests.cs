/*
 * Drives the firmware update screen against a module listener on loopback, with a 2500-byte file
 * picked through the file dialog. The tests check the refusals before a link and before a file,
 * the 1024-byte chunking, and the image the module ends up with. They also cover the stop after an
 * unacknowledged chunk and a retry after a failed read.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using DeviceStubs;
using Xunit;

namespace WIFI_M01_Tool.Tests
{
    /// <summary>The firmware update (J18) against the module stand-in on loopback.</summary>
    public class UpdateTests : IDisposable
    {
        /// <summary>
        /// The module writes what it receives into this file, and it is compared with bytes after a
        /// successful update.
        /// </summary>
        readonly string image = Path.GetTempFileName();
        readonly string firmware = Path.Combine(Path.GetTempPath(), "fw_" + Guid.NewGuid().ToString("N") + ".bin");
        /// <summary>
        /// 2500 bytes split as 1024 + 1024 + 452, the chunk sizes asserted below.
        /// </summary>
        readonly byte[] bytes = Enumerable.Range(0, 2500).Select(i => (byte)(i * 7 + 3)).ToArray();
        readonly ModuleStub module;
        /// <summary>
        /// Created by the field initializer, so the form is already shown when the constructor body
        /// starts the module and opens the update page.
        /// </summary>
        readonly FormDriver d = new FormDriver();

        public UpdateTests()
        {
            File.WriteAllBytes(firmware, bytes);
            module = new ModuleStub(image);
            d.ClickMenu("toolStripMenuItem_Updata");
        }

        public void Dispose()
        {
            d.Dispose();
            module.Dispose();
            File.Delete(image);
            File.Delete(firmware);
        }

        void Browse()
        {
            // The watcher thread passes each open file dialog to this answer. Clearing it in
            // finally keeps later dialogs from being answered.
            UiHost.DialogAnswer = dialog => UiHost.Accept(dialog, firmware);
            try { d.Click("button_browseFirmware"); }
            finally { UiHost.DialogAnswer = null; }
            Assert.Equal(firmware, d.Text("textBox_filePath"));
        }

        [Fact]
        public void J18_FirmwareGoesInAcknowledgedChunksAndArrivesWhole()
        {
            d.Click("button_update");
            UiHost.WaitMessage("未能成功建立连接！");
            d.Connect();
            d.Click("button_update");
            UiHost.WaitMessage("请先选择固件文件。");
            Browse();
            d.Click("button_update");
            UiHost.WaitMessage("固件升级成功。");
            Assert.Equal(bytes, File.ReadAllBytes(image));
            Assert.Equal(new[] { 1024, 1024, 452 }, module.Chunks);
            // The bar counts bytes rather than chunks: value and maximum both end at the file's
            // 2500 bytes.
            UiHost.Run(() => Assert.True(d.Get<ProgressBar>("progressBar_update").Value == 2500 && d.Get<ProgressBar>("progressBar_update").Maximum == 2500));
        }

        [Fact]
        public void J18_NoAcknowledgementFailsWhenTheWaitRunsOut()
        {
            d.Connect();
            Browse();
            module.Dispose();
            // With the module closed, a plain socket that never replies takes port 8899, so the
            // update waits for an acknowledgement until it gives up. The 25 s wait covers that.
            using (var silent = new UdpClient(new IPEndPoint(IPAddress.Any, 8899)))
            {
                d.Click("button_update");
                UiHost.WaitMessage("固件失败，请重试。", 25000);
                // Only the first chunk went out: an unacknowledged chunk is not followed by the next.
                int chunks = 0;
                IPEndPoint from = null;
                while (silent.Available > 0)
                    if (silent.Receive(ref from).Length == 1024) chunks++;
                Assert.Equal(1, chunks);
            }
        }

        [Fact]
        public void J18_UnreadableFileThenASecondTrySucceeds()
        {
            d.Connect();
            Browse();
            // The text box still holds the path, so the read fails with an error message. Writing
            // the file back lets the same path succeed on the second click.
            File.Delete(firmware);
            d.Click("button_update");
            UiHost.WaitMessage("错误: ");
            File.WriteAllBytes(firmware, bytes);
            d.Click("button_update");
            UiHost.WaitMessage("固件升级成功。");
            Assert.Equal(bytes, File.ReadAllBytes(image));
        }
    }
}
