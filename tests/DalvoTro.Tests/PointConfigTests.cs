/*
 * Checks how CheckRegStatus classifies the trial from the install date under the common key and
 * the last date PointConfig keeps. Each test starts and ends with both keys deleted, so it sees
 * only what it writes itself. No install date gives Free, and so does a date a full
 * TRIAL_PERIOD_DAYS back. A date within the period gives OnTrial with the days left. A last date
 * later than today also gives Free, and that later date is left in place.
 */
using System;
using Microsoft.Win32;
using Xunit;

namespace DalvoTro.Tests
{
    // The trial rules of PointConfig.CheckRegStatus, as Program runs it at start. Under Mono the
    // registry is file-backed, so each test writes the values the check reads.
    [Collection("registry")]
    public class PointConfigTests : IDisposable
    {
        public PointConfigTests()
        {
            // Passing false makes DeleteSubKeyTree skip a missing key instead of throwing.
            Registry.CurrentUser.DeleteSubKeyTree(PointConfig.USER_KEY_PATH, false);
            Registry.LocalMachine.DeleteSubKeyTree(PointConfig.COMMON_KEY_PATH, false);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(PointConfig.USER_KEY_PATH, false);
            Registry.LocalMachine.DeleteSubKeyTree(PointConfig.COMMON_KEY_PATH, false);
        }

        private static void SetInstallDate(DateTime date)
        {
            // The date is written as each character of yyyyMMdd in two hex digits of its char
            // code. For example, '2' is 50, giving "32", so the eight characters become 16 digits.
            string ansiHex = "";
            foreach (char c in date.ToString("yyyyMMdd"))
            {
                ansiHex += ((int)c).ToString("X2");
            }
            Registry.LocalMachine.CreateSubKey(PointConfig.COMMON_KEY_PATH).SetValue("Date", ansiHex);
        }

        [Fact]
        public void NoInstallDateIsFree()
        {
            PointConfig.CheckRegStatus();
            Assert.Equal(RegStatus.Free, PointConfig.Registration);
            // Even when the result is Free, the check records today as the last date.
            Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), PointConfig.GetLastDateString());
        }

        [Fact]
        public void InstallWithinTrialPeriodIsOnTrialWithRemainingDays()
        {
            SetInstallDate(DateTime.Today.AddDays(-10));
            PointConfig.CheckRegStatus();
            Assert.Equal(RegStatus.OnTrial, PointConfig.Registration);
            // The days left are the period minus the elapsed days, with the fraction cut off by
            // the cast. That fraction depends on the time of day, hence the range check below.
            Assert.Equal((int)(PointConfig.TRIAL_PERIOD_DAYS - (DateTime.Now - DateTime.Today.AddDays(-10)).TotalDays), PointConfig.RemainingTrialDays);
            Assert.InRange(PointConfig.RemainingTrialDays, 19, 20);
        }

        [Fact]
        public void TrialPeriodOverIsFree()
        {
            // An install exactly one full period back is already past the trial.
            SetInstallDate(DateTime.Today.AddDays(-PointConfig.TRIAL_PERIOD_DAYS));
            PointConfig.CheckRegStatus();
            Assert.Equal(RegStatus.Free, PointConfig.Registration);
        }

        [Fact]
        public void ClockSetBackIsFreeAndKeepsLastDate()
        {
            // A last date five days after today looks like a clock set back, so the check answers
            // Free and does not overwrite the later date.
            SetInstallDate(DateTime.Today.AddDays(-1));
            string future = DateTime.Today.AddDays(5).ToString("yyyyMMdd");
            PointConfig.SetLastDateString(future);
            PointConfig.CheckRegStatus();
            Assert.Equal(RegStatus.Free, PointConfig.Registration);
            Assert.Equal(future, PointConfig.GetLastDateString());
        }

        [Fact]
        public void WideHexRoundTrip()
        {
            // The wide hex form carries a "&H" prefix: an eight-digit date survives the round
            // trip, and a string without the prefix decodes to "".
            Assert.Equal("&H4100", PointConfig.StrToHexW("A"));
            Assert.Equal("20261213", PointConfig.HexToStrW(PointConfig.StrToHexW("20261213")));
            Assert.Equal("", PointConfig.HexToStrW("4100"));
        }
    }
}
