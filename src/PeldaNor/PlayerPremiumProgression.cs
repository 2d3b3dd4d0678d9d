/*
 * Serializable holder for the purchased no-ads flag, which is false for a new player and set by
 * PlayerService.SetNoAds.
 */
using System;

namespace PeldaNor
{
    [Serializable]
    public class PlayerPremiumProgression
    {
        bool noAds;
        public PlayerPremiumProgression()
        {
            this.noAds = false;
        }
        public bool NoAds
        {
            get
            {
                return this.noAds;
            }
            set
            {
                this.noAds = value;
            }
        }
    }
}
