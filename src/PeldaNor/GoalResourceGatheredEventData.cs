/*
 * Progress payload: resources gathered so far against the total required.
 */
using UnityEngine;

namespace PeldaNor
{
    public class GoalResourceGatheredEventData
    {
        public int currentResourcesGathered;
        public int totalResourcesToGather;
    }
}
