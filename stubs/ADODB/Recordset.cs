// Stand-in for ADO (ADODB), a Windows COM library: a Recordset that holds the rows of one result,
// with only the members the project calls.
using System.Collections.Generic;

namespace ADODB
{
    public class Recordset
    {
        private readonly List<object[]> rows;
        private int iRow;

        public Recordset(IEnumerable<object[]> rowsIn)
        {
            rows = new List<object[]>(rowsIn);
        }

        public bool EOF { get { return iRow >= rows.Count; } }

        public Fields Fields { get { return new Fields(rows[iRow]); } }

        public void MoveNext() { iRow++; }

        public void Close() { rows.Clear(); }
    }

    public class Fields
    {
        private readonly object[] values;

        public Fields(object[] row) { values = row; }

        public Field this[int index] { get { return new Field(values[index]); } }
    }

    public class Field
    {
        public Field(object value) { Value = value; }

        public object Value { get; private set; }
    }
}
