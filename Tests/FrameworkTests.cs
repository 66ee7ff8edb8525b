/*
 * Exercises shared framework helpers one at a time: the daily log file and its level filter,
 * reflection over record properties, which types the dependency resolver can build, lap timing and
 * a countdown latch. Each test builds its own inputs. The logger test reads back the file the
 * logger appends to under the program's base directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using CyneRen.API;
using CyneRen.Core;
using Evmeria.API.ALTATEC.Common;
using Evmeria.Business.Framework.Reflection;
using Evmeria.Business.Framework.Unity;
using Evmeria.PrivoFen.Data.Loader.DatabaseObjectHelpers;
using Evmeria.PrivoFen.Logging;
using VelroVia.API.Diagnostics;
using Xunit;

namespace CyneRen.Tests
{
    public class FrameworkTests
    {
        [Fact]
        public void LoggerWritesTheDailyFileUpToTheConfiguredLevelOrWhenForced()
        {
            // Fresh GUIDs make each message unique, so the checks on the shared daily file cannot
            // match lines written by earlier runs.
            string info = Guid.NewGuid().ToString(), qa = Guid.NewGuid().ToString(), forced = Guid.NewGuid().ToString();
            // The test depends on the configured level being INFO. Info messages pass, and QA
            // messages are filtered out unless the third argument forces them.
            Assert.Equal(LogLevels.INFO, Logger.LogLevel);
            Assert.True(Logger.LogInfo("FrameworkTests", info));
            Logger.LogQA("FrameworkTests", qa);
            Logger.LogQA("FrameworkTests", forced, true);

            // The expected path is the LOGS folder beside the binaries, with a file named by
            // today's local date in yyyyMMdd form.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LOGS",
                DateTime.Now.ToString("yyyyMMdd") + "_Leto_Log_File.txt");
            string log = File.ReadAllText(file);
            // The line format puts a space, a tab, a dash and a space between the source name and
            // the message.
            Assert.Contains("FrameworkTests \t - " + info, log);
            Assert.DoesNotContain(qa, log);
            Assert.Contains(forced, log);
        }

        [Fact]
        public void ReflectionPairsPropertyNamesWithValues()
        {
            var patient = new Patient { DBID = "1001", FamilyName = "Shah" };
            Dictionary<string, object> values = EvmeriaReflection.GeneratePropertyValueDictionary(patient);
            Assert.Equal("Shah", values["FamilyName"]);

            // Each item becomes its own dictionary in list order, so index 1 holds the second
            // patient.
            List<Dictionary<string, object>> rows = EvmeriaReflection.GeneratePropertyValueDictionaryCollection(new List<Patient> { patient, new Patient { DBID = "1002" } });
            Assert.Equal(2, rows.Count);
            Assert.Equal("1002", rows[1]["DBID"]);
        }

        [Fact]
        public void DependencyResolverBuildsRegisteredTypesOnly()
        {
            Assert.IsType<ALTATECAccess>(DependencyResolver.Resolve<IAccess>());
            // An interface with no registration gives a typed exception for that interface rather
            // than a null result.
            Assert.Throws<UnityTypeNotRegisteredException<ILoader>>(() => DependencyResolver.Resolve<ILoader>());
        }

        [Fact]
        public void StopWatchLapsMeasureSinceThePreviousLap()
        {
            var watch = new StopWatch();
            watch.Start();
            Thread.Sleep(300);
            long first = watch.Lap();
            Thread.Sleep(50);
            long second = watch.Lap();
            // Lap returns the milliseconds since Start or since the previous lap. The second lap
            // must be shorter than the first, which shows that a lap restarts the count rather
            // than adding to it.
            Assert.InRange(first, 300, 1000);
            Assert.InRange(second, 50, first - 1);
            // Stop is expected to report the whole time since Start, which covers both laps.
            Assert.True(watch.Stop() >= first + second);
        }

        [Fact]
        public void CountdownReleasesWaitersAtZero()
        {
            using (var countdown = new Countdown(2))
            {
                var waiter = new Thread(countdown.Wait);
                waiter.Start();
                countdown.Signal();
                // A join with a timeout returns false while the waiter is still blocked after one
                // of the two signals.
                Assert.False(waiter.Join(200));
                countdown.Signal();
                Assert.True(waiter.Join(2000));
            }
            using (var empty = new Countdown(0))
            {
                // The thread runs in the background so that, if it stayed blocked, it would not
                // keep the test process alive.
                var waiter = new Thread(empty.Wait) { IsBackground = true };
                waiter.Start();
                // A count of zero must release Wait at once.
                Assert.True(waiter.Join(2000));
            }
        }
    }
}
