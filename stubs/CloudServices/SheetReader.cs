// Stands in for the maker's spreadsheet service, which can't be had here: a book is the folder
// <StreamingAssets>/<bookId>, a sheet its file <sheet>.csv (field names first, then a row a line).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class SheetReader
{
    static readonly List<Action<string, bool>> listeners = new List<Action<string, bool>>();

    public static void AddOnLoadListener(Action<string, bool> listener) { listeners.Add(listener); }
    public static void RemoveOnLoadListener(Action<string, bool> listener) { listeners.Remove(listener); }

    /// <summary>Asks the cloud for the book; each listener hears whether its folder is there.</summary>
    public static void Load(string bookId)
    {
        CloudRequests.Instance.Answer(() =>
        {
            bool found = Directory.Exists(Path.Combine(Application.streamingAssetsPath, bookId));
            foreach (var listener in listeners.ToArray())
                listener(bookId, found);
        });
    }

    /// <summary>The sheet's rows as new T objects, by public field name; null when it has none.</summary>
    public static T[] ReadSheet<T>(string bookId, string sheet) where T : new()
    {
        var path = Path.Combine(Application.streamingAssetsPath, bookId, sheet + ".csv");
        if (!File.Exists(path))
            return null;
        var lines = File.ReadAllLines(path).Where(line => line.Trim().Length > 0).ToArray();
        if (lines.Length < 2)
            return null;
        var fields = lines[0].Split(',').Select(name => typeof(T).GetField(name.Trim())).ToArray();
        return lines.Skip(1).Select(line =>
        {
            var row = new T();
            var cells = line.Split(',').Select(cell => cell.Trim()).ToArray();
            // A blank cell leaves its field at the default.
            for (int i = 0; i < fields.Length && i < cells.Length; i++)
                if (fields[i] != null && cells[i].Length > 0)
                    fields[i].SetValue(row, Convert.ChangeType(cells[i], fields[i].FieldType, CultureInfo.InvariantCulture));
            return row;
        }).ToArray();
    }
}
