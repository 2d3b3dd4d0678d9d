/*
 * Carries a mission's credit payout; None gives 0, and Credits passes the amount through
 * unchecked.
 */
using System;

namespace PeldaNor
{
  [Serializable]
  public class MissionReward
  {
    private int credits;

    public static MissionReward None()
    {
      return new MissionReward(0);
    }

    public static MissionReward Credits(int credits)
    {
      return new MissionReward(credits);
    }

    public MissionReward(int credits)
    {
      this.credits = credits;
    }

    public int GetCredits()
    {
      return credits;
    }
  }
}
