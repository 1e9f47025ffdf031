using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// CSVの読み書き。The saved file under persistentDataPath is read when it exists, else the master in
/// Resources/Csv; the first line holds the column names.
/// </summary>
public class CsvBase<T> where T : Entity, new() {

    protected string FileName;
    public List<T> Masters = new List<T>();
    private string[] columns = new string[0];

    private string SavePath {
        get { return Application.persistentDataPath + "/" + FileName + ".csv"; }
    }

    public void Load() {
        string text = File.Exists(SavePath) ? File.ReadAllText(SavePath) : Resources.Load<TextAsset>("Csv/" + FileName).text;
        List<string[]> rows = text.Split('\n').Select(line => line.TrimEnd('\r')).Where(line => line.Length > 0).Select(line => line.Split(',')).ToList();
        columns = rows[0];
        Masters = rows.Skip(1).Select(row => {
            T entity = new T();
            entity.Load(Enumerable.Range(0, columns.Length).ToDictionary(i => columns[i], i => i < row.Length ? row[i] : string.Empty));
            return entity;
        }).ToList();
    }

    /// <summary>
    /// Writes the same columns back in the forms that Entity reads: lists joined by '/', null as empty.
    /// </summary>
    public void Save() {
        IEnumerable<string> rows = Masters.Select(entity => string.Join(",", columns.Select(column => {
            object value = typeof(T).GetProperty(column)?.GetValue(entity);
            return value is List<string> list ? string.Join("/", list) : System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        })));
        File.WriteAllLines(SavePath, new[] { string.Join(",", columns) }.Concat(rows));
    }

    public T GetById(string id) {
        return Masters.FirstOrDefault(arg => arg.Id == id);
    }
}
