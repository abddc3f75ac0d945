// Stand-in for the TeltaTro Pro host (in-memory model used to run the add-in here); not the real host. See README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

namespace TeltaTro.Types.InMemory
{
    /// <summary>
    /// The MapBasic the in-memory host understands: only the expressions and statements the add-in sends,
    /// each answered from the host's model.
    /// </summary>
    public partial class InMemoryTeltaTroPro
    {
        private static readonly Regex MenuCommand = new Regex(@"^\s*run\s+menu\s+command\s+(\d+)\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex SetWindow = new Regex(@"^\s*set\s+window\s+(\d+)\s+(front|hide)\s*$", RegexOptions.IgnoreCase);
        /// <summary>
        /// Each token is only an integer literal, a double-quoted string with no quote inside it,
        /// or a function name followed by an opening parenthesis. So, unlike MapBasic, which also
        /// has operators, decimal literals and variables, any expression using those ends in
        /// NotSupportedException.
        /// </summary>
        private static readonly Regex Token = new Regex(@"\G\s*(?:(?<number>-?\d+)|""(?<text>[^""]*)""|(?<name>\w+)\s*\()");
        /// <summary>
        /// Only a bare file name with an optional Interactive clause matches here. So, unlike
        /// MapBasic, where Open Table also takes clauses such as As alias, a statement with any
        /// other clause falls through to the final NotSupportedException.
        /// </summary>
        private static readonly Regex OpenTableStatement = new Regex(@"^\s*open\s+table\s+""([^""]+)""(\s+interactive)?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex MapFrom = new Regex(@"^\s*map\s+from\s+(\w+)\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex CommitSelection = new Regex(@"^\s*commit\s+table\s+selection\s+as\s+""([^""]+)""\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex SymbolStyle = new Regex(@"^\s*set\s+style\s+symbol\s+makesymbol\s*\(\s*(\d+)\s*,\s*(\d+)\s*,\s*(\d+)\s*\)\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex CreatePoint = new Regex(@"^\s*create\s+point\s*\(\s*([^,\s]+)\s*,\s*([^)\s]+)\s*\)\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex DeleteCosmetic = new Regex(@"^\s*delete\s+from\s+cosmetic\d+\s*$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Runs a statement: Run Menu Command n; Set Window w Front|Hide (Front shows a docked tool window again and
        /// leaves the front window as it is); Commit Table Selection As "file";
        /// Open Table "file" [Interactive] (a .tab as a vector table, an .asc as a grid, any other file as a raster; its alias
        /// is the file's name with each character that is no letter, digit or underscore made an underscore);
        /// Map From table; Set Style Symbol MakeSymbol(code, rgb, size); Create Point (x, y) (the one marker point);
        /// Delete From CosmeticN (removes it).
        /// </summary>
        public void RunMapBasicCommand(string command, bool flag)
        {
            Match match = MenuCommand.Match(command);
            if (match.Success)
            {
                ExecutedMenuCommands.Add(int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture));
                return;
            }

            match = SetWindow.Match(command);
            if (match.Success)
            {
                int windowId = int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
                if (match.Groups[2].Value.Equals("front", StringComparison.OrdinalIgnoreCase))
                {
                    if (GetWindow(windowId).WindowType == WindowType.RasterRibbonTool)
                    {
                        SetWindowState(windowId, WindowDockState.Docked);
                    }
                    else
                    {
                        SetFrontWindow(windowId);
                    }
                }
                else
                {
                    SetWindowState(windowId, WindowDockState.Hidden);
                }

                return;
            }

            match = OpenTableStatement.Match(command);
            if (match.Success)
            {
                string file = match.Groups[1].Value;
                string extension = Path.GetExtension(file).ToLowerInvariant();
                TableKind kind = extension == ".tab" ? TableKind.Vector : extension == ".asc" ? TableKind.Grid : TableKind.Raster;
                OpenTable(Regex.Replace(Path.GetFileNameWithoutExtension(file), @"\W", "_"), Path.ChangeExtension(file, ".tab"), kind,
                    kind == TableKind.Vector ? null : file, kind != TableKind.Vector);
                return;
            }

            match = MapFrom.Match(command);
            if (match.Success)
            {
                OpenMapWindow(match.Groups[1].Value, match.Groups[1].Value);
                return;
            }

            match = CommitSelection.Match(command);
            if (match.Success && SelectionTable != null)
            {
                string file = match.Groups[1].Value;
                HostTable copy = OpenTable(Path.GetFileNameWithoutExtension(file), file, TableKind.Vector);
                copy.Objects.AddRange(SelectedObjects);
                return;
            }

            match = SymbolStyle.Match(command);
            if (match.Success)
            {
                int[] values = Enumerable.Range(1, 3).Select(i => int.Parse(match.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray();
                Symbol = (values[0], values[1], values[2]);
                return;
            }

            match = CreatePoint.Match(command);
            if (match.Success)
            {
                Marker = new Point(double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture),
                    double.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture));
                return;
            }

            if (DeleteCosmetic.IsMatch(command))
            {
                Marker = null;
                return;
            }

            throw new NotSupportedException("MapBasic statement not understood by the in-memory host: " + command);
        }

        /// <summary>
        /// Evaluates an expression made of these functions, answering text (logical values as T or F):
        /// FrontWindow(), NumWindows(), WindowID(i), WindowInfo(w, 1 name | 3 type), MapperInfo(w, 9 layer count),
        /// LayerInfo(w, l, 1 table | 9 display: 0 off, 1 on | 24 type: 0 vector, 2 raster image, 3 thematic, 4 grid),
        /// LayerListInfo(w, l, 1 hidden), NumTables(), TableInfo(t, 1 alias | 2 tab file | 3 kind | 4 image file | 5 raster handler)
        /// (table t = 0: the table opened last),
        /// CommandInfo(1 x | 2 y of the last click), SelectionInfo(1 table | 3 count); for object n (the n-th selected
        /// object, 0 the line drawn with the last drawing tool): ObjectInfo(n, 1 type | 20 node count),
        /// ObjectNodeX(n, 1, k), ObjectNodeY(n, 1, k) (node k) and RowID(n).
        /// </summary>
        public string EvalMapBasicCommand(string expression)
        {
            int position = 0;
            object value = Parse(expression, ref position);
            if (expression.Substring(position).Trim().Length > 0)
            {
                throw new NotSupportedException("MapBasic expression not understood by the in-memory host: " + expression);
            }

            if (value is bool)
            {
                return (bool)value ? "T" : "F";
            }

            return Convert.ToString(value, value is double ? CultureInfo.InstalledUICulture : CultureInfo.InvariantCulture);
        }

        private object Parse(string text, ref int position)
        {
            Match match = Token.Match(text, position);
            if (!match.Success)
            {
                throw new NotSupportedException("MapBasic expression not understood by the in-memory host: " + text);
            }

            position += match.Length;
            if (match.Groups["number"].Success)
            {
                return int.Parse(match.Groups["number"].Value, CultureInfo.InvariantCulture);
            }

            if (match.Groups["text"].Success)
            {
                return match.Groups["text"].Value;
            }

            var args = new List<object>();
            while (!TryTake(text, ref position, ')'))
            {
                if (args.Count > 0 && !TryTake(text, ref position, ','))
                {
                    throw new NotSupportedException("MapBasic expression not understood by the in-memory host: " + text);
                }

                args.Add(Parse(text, ref position));
            }

            return Call(match.Groups["name"].Value.ToLowerInvariant(), args);
        }

        private static bool TryTake(string text, ref int position, char expected)
        {
            while (position < text.Length && char.IsWhiteSpace(text[position]))
            {
                position++;
            }

            if (position < text.Length && text[position] == expected)
            {
                position++;
                return true;
            }

            if (position >= text.Length)
            {
                throw new NotSupportedException("MapBasic expression not understood by the in-memory host: " + text);
            }

            return false;
        }

        private object Call(string function, List<object> args)
        {
            switch (function + "/" + args.Count)
            {
                case "frontwindow/0":
                    return FrontWindow == null ? 0 : FrontWindow.WindowId;
                case "numwindows/0":
                    return _windows.Count;
                case "windowid/1":
                    return _windows[(int)args[0] - 1].WindowId;
                case "windowinfo/2":
                    return WindowInfo(GetWindow((int)args[0]), (int)args[1]);
                case "mapperinfo/2":
                    return Code((int)args[1], 9, GetWindow((int)args[0]).Layers.Count);
                case "layerinfo/3":
                    return LayerInfo(GetLayer(args), (int)args[2]);
                case "layerlistinfo/3":
                    return Code((int)args[2], 1, GetLayer(args).IsVisible ? 0 : 1);
                case "numtables/0":
                    return _tables.Count;
                case "tableinfo/2":
                    return TableInfo(args[0] is int ? (int)args[0] == 0 ? _tables.Last() : _tables[(int)args[0] - 1] : GetTable((string)args[0]), (int)args[1]);
                case "commandinfo/1":
                    return (int)args[0] == 1 ? LastClick.X : Code((int)args[0], 2, LastClick.Y);
                case "selectioninfo/1":
                    return (int)args[0] == 1 ? SelectionTable?.Alias ?? string.Empty : Code((int)args[0], 3, SelectedObjects.Count);
                case "objectinfo/2":
                    return (int)args[1] == 1 ? (int)GetObject(args).Type : Code((int)args[1], 20, GetObject(args).Points.Count);
                case "objectnodex/3":
                    return GetObject(args).Points[(int)args[2] - 1].X;
                case "objectnodey/3":
                    return GetObject(args).Points[(int)args[2] - 1].Y;
                case "rowid/1":
                    return GetObject(args).Id;
                default:
                    throw new NotSupportedException("MapBasic function not known to the in-memory host: " + function);
            }
        }

        private static object Code(int code, int expected, object value)
        {
            if (code != expected)
            {
                throw new NotSupportedException("MapBasic attribute code not known to the in-memory host: " + code);
            }

            return value;
        }

        private HostObject GetObject(List<object> args)
        {
            int number = (int)args[0];
            if (number == 0)
            {
                return new HostObject(0, HostObjectType.Line, DrawnLine);
            }

            if (number < 1 || number > SelectedObjects.Count)
            {
                throw new InvalidOperationException("Selected object " + number + " does not exist.");
            }

            return SelectedObjects[number - 1];
        }

        private static object WindowInfo(HostWindow window, int code)
        {
            return code == 1 ? window.Name : Code(code, 3, (int)window.WindowType);
        }

        private HostLayer GetLayer(List<object> args)
        {
            List<HostLayer> layers = GetWindow((int)args[0]).Layers;
            int layer = (int)args[1];
            if (layer < 1 || layer > layers.Count)
            {
                throw new InvalidOperationException("Layer " + layer + " does not exist.");
            }

            return layers[layer - 1];
        }

        private static object LayerInfo(HostLayer layer, int code)
        {
            switch (code)
            {
                case 1:
                    return layer.Table.Alias;
                case 9:
                    return layer.IsVisible ? 1 : 0;
                default:
                    return Code(code, 24, layer.IsThematic ? 3 : layer.Table.Kind == TableKind.Grid ? 4 : layer.Table.Kind == TableKind.Raster ? 2 : 0);
            }
        }

        private static object TableInfo(HostTable table, int code)
        {
            switch (code)
            {
                case 1:
                    return table.Alias;
                case 2:
                    return table.TabFile;
                case 3:
                    return (int)table.Kind;
                case 4:
                    return table.ImageFile;
                default:
                    return Code(code, 5, table.IsRasterHandlerUsed);
            }
        }
    }
}
