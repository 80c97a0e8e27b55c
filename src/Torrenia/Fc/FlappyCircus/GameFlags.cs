/*
 * Four switches, set per game status by FlightTrainingModel, gating obstacles, timer, movement and
 * input.
 */
using UnityEngine;

namespace Torrenia.Fc.FlappyCircus
{
    public class GameFlags
    {
        public bool ObstacleGenerate { get; set; }
        public bool UpdateTimeLimit { get; set; }
        public bool PlayerMove { get; set; }
        public bool ControlEnable { get; set; }
    }
}
