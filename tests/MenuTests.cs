/*
 * Drives the menu through the host's show and tap commands and checks what it prints and which
 * level loads; each test starts on a fresh data folder, so its first show is a first launch.
 */
using MainMaintains;
using UnityEngine;
using Xunit;

namespace GameTests
{
    /// <summary>The menu's jobs, through the host's menu scene.</summary>
    public class MenuTests : GameTest
    {
        [Fact]
        public void FirstLaunchStoresTheBalanceOnceAndLaterRunsShowWhatIsStored()
        {
            string menu = Run("show");
            Assert.Contains("Balance: $50000", menu);
            Assert.Contains("JailCards: 0", menu);

            // Changed between runs, so after Restart the menu must show 20000, not the
            // first-launch 50000.
            MainMenuScense.BankBalance = 20000;
            Restart();
            Assert.Contains("Balance: $20000", Run("show"));
        }

        [Fact]
        public void PlayOnlineNeedsTwelveThousand()
        {
            MainMenuScense.BankBalance = 11999;
            Run("tap PlayOnline");
            string shown = Run("show");
            Assert.Contains("panels: Instruction", shown);
            Assert.Contains("Your Bannk Balance:$11999 you need $12000 to Play this game", shown);
            Run("tap OK");
            Assert.DoesNotContain("Instruction", Run("show"));
            // OK only hides the notice; level 1 stays loaded.
            Assert.Equal(1, Engine.loadedLevel);

            // Exactly 12000 is enough, so the limit is inclusive.
            MainMenuScense.BankBalance = 12000;
            Run("tap PlayOnline");
            Assert.Equal(2, Engine.loadedLevel);
        }

        [Fact]
        public void PlaySoloLoadsTheSoloGame()
        {
            Run("tap PlaySolo");
            Assert.Equal(3, Engine.loadedLevel);
        }

        [Fact]
        public void WatchingAnAdEarnsARollAndAnEmptyServiceIsConfiguredAgain()
        {
            Run("show");
            Run("tap WatchAd");
            string shown = Run("show");
            Assert.Contains("RewardRolls: 1", shown);
            Assert.Contains("played: video ad YOUR_ADCOLONY_ZONE_ID", shown);

            // The stub readied one video and it is used up, so this tap shows none; the next tap
            // finds the service configured again.
            Run("tap WatchAd");
            Assert.DoesNotContain("video ad", Run("show"));
            Run("tap WatchAd");
            Assert.Contains("RewardRolls: 2", Run("show"));

            Restart();
            Assert.Contains("RewardRolls: 2", Run("show"));
        }
    }
}
