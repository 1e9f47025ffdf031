/*
 * Loads the Progress file into Progress rows on construction and answers queries about which rows
 * are achieved.
 */
using System.Collections.Generic;
using System.Linq;
using System;

/// <summary>
/// 進行度CSV
/// </summary>
public class ProgressCsv : CsvBase<Progress>
{
    public ProgressCsv()
    {
        FileName = "Progress";
        Load();
    }

    /// <summary>
    /// 指定した進行が達成済みかどうか
    /// </summary>
    public bool IsAchieved(string progressId)
    {
        // An unknown id gives false rather than an error.
        return Masters.Any(arg => arg.Id == progressId && arg.IsAchieved);
    }

    /// <summary>
    /// 達成済みの進行が発生しているかどうか
    /// </summary>
    public bool IsExistAchieved() {
        return Masters.Any(arg => arg.IsAchieved);
    }

    /// <summary>
    /// 達成済み進行を全てリセット
    /// </summary>
    public void ResetAchievedProgress()
    {
        // This changes only the loaded rows; nothing is saved here.
        foreach (var progress in Masters)
        {
            progress.IsAchieved = false;
        }
    }

    public Progress NotAchievedProgress() {
        // Returns the lowest Id in default string order, so 1002 comes before 101, or null when
        // every row is achieved.
        return NotAchievedProgressList().OrderBy(arg => arg.Id).FirstOrDefault();
    }

    public List<Progress> NotAchievedProgressList() {
        return Masters.Where(arg => arg.IsAchieved == false).ToList();
    }

    public List<Progress> GetAchievedProgress() {
        return Masters.Where(arg => arg.IsAchieved).ToList();
    }

}
