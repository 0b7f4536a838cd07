using System.Collections.Generic;
using System.Text;

/// <summary>
/// Splits comma separated text into rows of fields. A quoted field may hold commas, line breaks
/// and doubled quotes; lines end in LF or CRLF; empty lines at the end give no row.
/// </summary>
public class CSVReader
{
	public static List<string[]> Import(string text)
	{
		List<string[]> rows = new List<string[]>();
		if(text == null) return rows;
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		int start = (text.Length > 0 && text[0] == '\uFEFF') ? 1 : 0;
		for(int i = start; i < text.Length; i++)
		{
			char c = text[i];
			if(quoted)
			{
				if(c != '"') field.Append(c);
				else if(i + 1 < text.Length && text[i + 1] == '"')
				{
					field.Append('"');
					i++;
				}
				else quoted = false;
			}
			else if(c == '"') quoted = true;
			else if(c == ',')
			{
				row.Add(field.ToString());
				field.Length = 0;
			}
			else if(c == '\n' || c == '\r')
			{
				if(c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
				row.Add(field.ToString());
				field.Length = 0;
				rows.Add(row.ToArray());
				row.Clear();
			}
			else field.Append(c);
		}
		if(field.Length > 0 || row.Count > 0)
		{
			row.Add(field.ToString());
			rows.Add(row.ToArray());
		}
		while(rows.Count > 0 && rows[rows.Count - 1].Length == 1 && rows[rows.Count - 1][0] == string.Empty) rows.RemoveAt(rows.Count - 1);
		return rows;
	}
}
