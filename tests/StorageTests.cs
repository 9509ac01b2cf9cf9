/*
 * Checks that DbHandler values outlast the instance that set them, with the last write winning and
 * a missing key read as an empty string. It also checks that SysHelp adds, finds and removes a
 * named value under the current user's Run key.
 */
using Microsoft.Win32;
using WelveRa.HostObject;
using WelveRa.Utils;
using Xunit;

namespace WelveRa.Tests
{
    public class StorageTests
    {
        [Fact]
        public void DbHandler_KeepsValuesAcrossRuns_AndAnswersEmptyForAMissingKey()
        {
            var db = Ui.Run(() => Ui.Api<DbHandler>(Ui.Main, "api_db"));
            db.SetData("greeting", "hello 你好");
            db.SetData("greeting", "again 你好");
            Assert.Equal("again 你好", new DbHandler().GetData("greeting"));
            Assert.Equal("", new DbHandler().GetData("no such key"));
        }

        [Fact]
        public void SysHelp_SetsChecksAndRemovesTheRunValue()
        {
            // Creates the Run key first in case it does not exist yet, and closes the returned
            // handle at once.
            Registry.CurrentUser.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run").Close();
            SysHelp.SetStartOnBoot("WelveRaTest");
            Assert.True(SysHelp.CheckStartOnBoot("WelveRaTest"));
            SysHelp.RemoveStartOnBoot("WelveRaTest");
            Assert.False(SysHelp.CheckStartOnBoot("WelveRaTest"));
        }
    }
}
