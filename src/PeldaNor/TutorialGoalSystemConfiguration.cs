/*
 * Holds plain data for the tutorial goal system, with no logic. It lists timed, positioned
 * on-screen messages with their notification types, plus an arrow marker and two message texts.
 */
using System.Collections.Generic;
using UnityEngine;


namespace PeldaNor
{
    public class TutorialGoalSystemConfiguration : ISystemConfiguration
    {
        public List<TutorialMessage> messages;
        public ArrowMarker arrowMarker;
        public string destroyTargetMessage;
        public string pickUpLootMessage;

        public class TutorialMessage
        {
            public float showTime;
            public float duration;
            public string message;
            public Vector2 position;
            public PlayerNotificationEventData.PlayerNotificationType notificationType;
        }
    }
}
