using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads a stage table (a text asset under Resources) into rows of trimmed cells.
/// Each CSVRead replaces the rows held before; blank lines are skipped.
/// </summary>
public class CSVReader
{
    public List<string[]> csvDatas = new List<string[]>();

    public void CSVRead(string path)
    {
        csvDatas = new List<string[]>();
        TextAsset csvFile = Resources.Load<TextAsset>(path);
        if (csvFile == null) return;
        foreach (string line in csvFile.text.Split('\n'))
        {
            if (line.Trim().Length == 0) continue;
            string[] cells = line.Split(',');
            for (int i = 0; i < cells.Length; i++) cells[i] = cells[i].Trim();
            csvDatas.Add(cells);
        }
    }
}
