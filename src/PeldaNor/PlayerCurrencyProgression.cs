/*
 * Serializable credit wallet that keeps a running balance plus lifetime earned and spent totals.
 * EarnCredits and SpendCredits each move both the balance and the matching total.
 */
using System;

namespace PeldaNor
{
    [Serializable]
    public class PlayerCurrencyProgression
    {
        private static readonly int CURRENT_VERSION = 1;

        private readonly int version;
        private int creditsEarned;
        private int creditsSpent;
        private int currentCredits;

        public PlayerCurrencyProgression()
        {
            this.version = CURRENT_VERSION;
            this.creditsEarned = 0;
            this.creditsSpent = 0;
            this.currentCredits = 0;
        }

        public void EarnCredits(int credits)
        {
            this.creditsEarned += credits;
            this.currentCredits += credits;
        }

        /// <summary>
        /// There is no balance check, so callers must verify the player can afford the amount;
        /// otherwise currentCredits goes below zero.
        /// </summary>
        public void SpendCredits(int credits)
        {
            this.creditsSpent += credits;
            this.currentCredits -= credits;
        }

        public int GetCurrentCredits()
        {
            return this.currentCredits;
        }

        public void SetCurrentCredits(int credits)
        {
            // Overwrites only the balance, so afterwards the earned total minus the spent total no
            // longer equals it.
            this.currentCredits = credits;
        }

        public int GetVersion()
        {
            return this.version;
        }
    }
}
