/*
 * Holds the list of creatures that Serials writes and reads as one object.
 */
using System;
using System.Collections.Generic;

namespace InitiativeTrackerCommon
{
    [Serializable]
    public class SerialObject
    {
        public List<Creature> Creatures { get; set; }
    }
}
