/*
 * Progress record holding IsAchieved and IsOpenHint flags, which Entity.Load parses from text such
 * as 1 or true.
 */
using System;

public class Progress : Entity {

    public bool IsAchieved { get; set; }
    public bool IsOpenHint { get; set; }
}
