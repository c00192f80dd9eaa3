/*
 * Runs the program's command-line modes in-process through AceRun.Main and checks their exit
 * statuses and what they save in the registry. Each test makes sure the configuration server is
 * running first.
 */
using System;
using System.Linq;
using Agilent.TMFramework.Connectivity;
using Agilent.TMFramework.Connectivity.Common.ApplicationUtilities;
using Xunit;

namespace Ace.Tests
{
	[Collection("ace.exe")]
	public class SilentTests
	{
		/// <summary>
		/// Loads the saved configuration from the registry and returns the hash keys of its
		/// instrument elements.
		/// </summary>
		private static string[] SavedInstruments()
		{
			return new ConfigDataManagerRegistry().Load().Elements.OfType<IocInstrument>().Select(e => e.HashKey).ToArray();
		}

		[Fact]
		public void AutoWritesTheDiscoveredInstrumentsAndRemoveAllTakesThemOut()
		{
			HostTests.Server();
			// The false argument means a missing key is not an error. Deleting it first ensures
			// the test starts with nothing saved.
			Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(ConfigDataManagerRegistry.ConfigurationKey, false);

			// "auto" alone saves nothing; the instruments are only saved when write_configuration
			// is also given.
			Assert.Equal(0, AceRun.Main(new string[] { "auto" }, () => true));
			Assert.Empty(SavedInstruments());
			Assert.Equal(0, AceRun.Main(new string[] { "auto", "write_configuration" }, () => true));
			Assert.Contains("GPIB0::22::INSTR", SavedInstruments());
			Assert.Equal("0", IoRegistry.ReadValue("SilentConfigurationActive", null));
			Assert.Equal(0, AceRun.Main(new string[] { "remove_all" }, () => true));
			Assert.Empty(SavedInstruments());
		}

		[Fact]
		public void RebootEndsWithOneAnUnknownWordShowsTheHelpAndNoServerEndsWithSix()
		{
			HostTests.Server();
			Assert.Equal((int)ApplicationStatus.RebootRequired, AceRun.Main(new string[] { "reboot" }, () => true));
			Assert.Equal((int)ApplicationStatus.HelpDisplayed, AceRun.Main(new string[] { "foo" }, () => AceRun.Close<CommandLineHelpDialog>()));
			// Nothing answers on port 1. The Server call at the end restores the real port for
			// later tests.
			Environment.SetEnvironmentVariable("ACE_SERVER_PORT", "1");
			Assert.Equal((int)ApplicationStatus.AceLockFailed, AceRun.Main(new string[] { "auto" }, () => true));
			HostTests.Server();
		}
	}
}
