using System;

public static class ConditionTypeExtension {

    /// <summary>
    /// The ConditionType of that name, else Unknown.
    /// </summary>
    public static ConditionType ToConditionType(string value) {
        return Enum.IsDefined(typeof(ConditionType), value ?? string.Empty) ? (ConditionType)Enum.Parse(typeof(ConditionType), value) : ConditionType.Unknown;
    }
}
