/*
 * Fills an object's public or non-public instance properties by reflection from a map of strings,
 * so a subclass only needs to declare properties whose names match the keys. Load passes each pair
 * to SetField, which picks a conversion based on the property's type.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;
using System.Reflection;
using System.Globalization;

public class Entity {

    public string Id { get; set; }

    public void Load(Dictionary<string, string> param) {
        foreach(var key in param.Keys) {
            SetField(key, param[key]);
        }
    }

    private void SetField(string key, string value) {
        // Keys must match property names exactly, including case. A key with no matching property
        // logs a warning and is skipped, and the remaining keys still load.
        PropertyInfo info = GetType().GetProperty(key, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

        // keyが設定されていない場合はログを表示
        if(info == null) {
            Debug.LogWarning(key + "\tが定義されていません");
            return;
        }

        if(info.PropertyType == typeof(int)) {
            int intValue = 0;
            // Null or empty text gives 0, false, 0.0 or an empty list in these branches. For an
            // int, non-numeric text makes int.Parse throw.
            if (!string.IsNullOrEmpty(value)) {
                intValue = int.Parse(value);
            }
            info.SetValue(this, intValue, null);
        } else if (info.PropertyType == typeof(string)) {
            info.SetValue(this, value, null);
        } else if (info.PropertyType == typeof(bool)) {
            bool boolValue = false;
            if (!string.IsNullOrEmpty(value)) {
                // Only 1, True or true count as true; any other text, such as yes, gives false.
                boolValue = value == "1" || value == "True" || value == "true";
            }
            info.SetValue(this, boolValue, null);
        } else if (info.PropertyType == typeof(double)) {
            double doubleValue = 0;
            if (!string.IsNullOrEmpty(value)) {
                // Because the invariant culture is used, 2.5 parses the same on every device
                // locale.
                doubleValue = double.Parse(value, CultureInfo.InvariantCulture);
            }
            info.SetValue(this, doubleValue, null);
        } else if (info.PropertyType == typeof(ConditionType)) {
            info.SetValue(this, ConditionTypeExtension.ToConditionType(value), null);
        } else if(info.PropertyType == typeof(List<string>)) {
            List<string> listValue = new List<string>();
            if (!string.IsNullOrEmpty(value)) {
                // A value such as a/b/c becomes three entries, and two slashes in a row keep an
                // empty entry.
                listValue = value.Split(new char[] { '/' }).ToList();
            }
            info.SetValue(this, listValue, null);
        } else {
            // A property of any other type logs an error and keeps its current value.
            Debug.LogError("Undefine:" + info.PropertyType);
        }
    }
}
