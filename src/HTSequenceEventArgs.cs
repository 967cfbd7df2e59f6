/*
 * Event data naming an animation sequence and whether it plays in reverse.
 */
using System;

public class HTSequenceEventArgs : EventArgs
{
    public bool isReverse;
    public HTSequenceId animationName;
}
