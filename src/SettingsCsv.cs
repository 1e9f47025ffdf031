/*
 * Loads the Settings file and exposes its first row as the active settings.
 */
using System.Linq;

public class SettingsCsv : CsvBase<Settings>
{
    public SettingsCsv()
    {
        FileName = "Settings";
        Load();
    }

    public Settings Settings {
        get {
            // Null when the file has no rows, so ResetLocationData needs at least one row.
            return Masters.FirstOrDefault();
        }
    }

    public void ResetLocationData() {
        // Clears only the location fields in memory; the flags and the file are untouched.
        var settings = Settings;
        settings.Place = string.Empty;
        settings.Point = string.Empty;
        settings.Direction = 0;
    }
}
