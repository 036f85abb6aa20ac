/*
 * Static helpers for growing arrays, converting loosely formatted values to numbers, grouping
 * DataTable rows and formatting money strings. Every converter calls ToString on its input and
 * falls back to a sentinel or caller-supplied value when parsing fails. DataTableCount and
 * DataTableSum find groups with isExistInDatatable and order their result with qSortIntDt. The
 * integer comparison that sort uses comes from Convert2Int. Number2StrMoney rounds a parsed double
 * and inserts thousands separators.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace WorkTimeMangement.Libraries
{
    public class HelperClass
    {

        #region [ Frequently functions ]

        /// <summary>
        /// Returns a new array one element longer with the item appended, and leaves the passed
        /// array unchanged; callers must keep the return value. An empty array gives a one-element
        /// array.
        /// </summary>
        public static decimal[] AddIntoArray(decimal[] arr, decimal item)
        {
            decimal[] newArr = new decimal[arr.Length + 1];
            arr.CopyTo(newArr, 0);
            newArr[newArr.Length - 1] = item;
            return newArr;
        }

        public static string[] AddIntoArray(string[] arr, string item)
        {
            string[] newArr = new string[arr.Length + 1];
            arr.CopyTo(newArr, 0);
            newArr[newArr.Length - 1] = item;
            return newArr;
        }

        /// <summary>
        /// Overwrites every element in place; the array's length does not change.
        /// </summary>
        public static void FillArray(ref string[] arr, string item)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = item;
            }
        }



        #endregion




        #region [ Convert Funtions ]

        /// <summary>
        /// Drops everything from the first "." onward and strips commas before parsing, so
        /// "1,234.9" gives 1234 and "-3.7" gives -3. A leading "." (index 0) is not cut, so ".5"
        /// fails to parse. Any unparsable text, including the empty string from DBNull, returns
        /// -9999999.
        /// </summary>
        public static int Convert2Int(object inputobj)
        {
            if (inputobj.ToString().IndexOf(".") > 0)
                inputobj = inputobj.ToString().Substring(0, inputobj.ToString().IndexOf("."));

            int Result;

            if (int.TryParse(inputobj.ToString().Replace(",", ""), out Result))
                return Result;

            return -9999999;
        }

        /// <summary>
        /// Same truncation and comma removal as the overload above, but a parse failure returns the
        /// caller's inputvalue.
        /// </summary>
        public static int Convert2Int(object inputobj, int inputvalue)
        {

            if (inputobj.ToString().IndexOf(".") > 0)
                inputobj = inputobj.ToString().Substring(0, inputobj.ToString().IndexOf("."));

            int Result;
            if (int.TryParse(inputobj.ToString().Replace(",", ""), out Result))
                return Result;

            return inputvalue;

        }

        /// <summary>
        /// Parses with the current culture and does no comma stripping or truncation; failure
        /// returns 99999.
        /// </summary>
        public static float Convert2Float(object inputobj)
        {
            float Result;
            if (float.TryParse(inputobj.ToString(), out Result))
                return Result;

            return 99999;
        }

        public static float Convert2Float(object inputobj, float inputvalue)
        {
            float Result;
            if (float.TryParse(inputobj.ToString(), out Result))
                return Result;

            return inputvalue;
        }

        public static double Convert2Double(object inputobj)
        {
            double Result;
            if (double.TryParse(inputobj.ToString(), out Result))
                return Result;

            return -99999.99999;
        }

        public static double Convert2Double(object inputobj, double inputvalue)
        {
            double Result;
            if (double.TryParse(inputobj.ToString(), out Result))
                return Result;

            return inputvalue;
        }

        public static decimal Convert2Decimal(object inputobj)
        {
            decimal Result;
            if (decimal.TryParse(inputobj.ToString(), out Result))
                return Result;

            return 99999.99999m;
        }

        public static decimal Convert2Decimal(object inputobj, decimal inputvalue)
        {
            decimal Result;
            if (decimal.TryParse(inputobj.ToString(), out Result))
                return Result;

            return inputvalue;
        }
        #endregion

        #region [ Data Table functions ]
        /// <summary>
        /// Compares by ToString on both sides, so the integer 1 and the string "1" match. Returns
        /// the index of the first matching row, or -1 when none match or the table is empty.
        /// </summary>
        public static int isExistInDatatable(DataTable inputDataTable, string ColName, object FindValue)
        {
            for (int i = 0; i < inputDataTable.Rows.Count; i++)
            {
                if (inputDataTable.Rows[i][ColName].ToString() == FindValue.ToString())
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Exchange sort over every pair i&lt;j. When the comparison result equals ASC, the two
        /// rows are swapped: true gives ascending order; with false, rows are swapped whenever the
        /// first is not greater, so equal rows are also exchanged. Values are compared through
        /// Convert2Int, which keeps only the integer part, so 12.7 and 12.2 compare equal.
        /// </summary>
        public static void qSortIntDt(ref DataTable dt, string ColName, bool ASC)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                for (int j = i + 1; j < dt.Rows.Count; j++)
                {
                    if ((Convert2Int(dt.Rows[i][ColName]) > Convert2Int(dt.Rows[j][ColName])) == ASC)
                    {
                        // Rows are swapped by copying their values into new rows and replacing the
                        // originals. Any DataRow references held from before the sort no longer
                        // belong to the table.
                        DataRow R1 = dt.NewRow();
                        R1.ItemArray = dt.Rows[i].ItemArray;
                        DataRow R2 = dt.NewRow();
                        R2.ItemArray = dt.Rows[j].ItemArray;
                        DataRow R3 = dt.Rows[i];
                        DataRow R4 = dt.Rows[j];
                        dt.Rows.Remove(R3);
                        dt.Rows.Remove(R4);
                        // After both removals the table is two rows shorter, so inserting R2 at i
                        // and then R1 at j puts each copy in the other's former position.
                        dt.Rows.InsertAt(R2, i);
                        dt.Rows.InsertAt(R1, j);
                    }//if
                }//for j
            }//for i
        }//end function qSort

        /// <summary>
        /// Builds a two-column table with one row per distinct value of ColName, rendered as text,
        /// and the number of input rows with that value. Each input row does a linear lookup, so
        /// the cost grows with the input rows times the distinct values. Example: values A, B, A
        /// give A=2, B=1.
        /// </summary>
        public static DataTable DataTableCount(DataTable inputDataTable, string ColName)
        {
            DataTable OutputDT = new DataTable();

            OutputDT.Columns.Add(ColName);
            OutputDT.Columns.Add("DTCount");
            OutputDT.Columns["DTCount"].DataType = typeof(System.Int32);

            for (int i = 0; i < inputDataTable.Rows.Count; i++)
            {
                int result = HelperClass.isExistInDatatable(OutputDT, ColName, inputDataTable.Rows[i][ColName]);
                if (result >= 0)
                {
                    OutputDT.Rows[result]["DTCount"] = int.Parse(OutputDT.Rows[result]["DTCount"].ToString()) + 1;
                }
                else
                {
                    DataRow R = OutputDT.NewRow();
                    R[ColName] = inputDataTable.Rows[i][ColName];
                    R["DTCount"] = 1;
                    OutputDT.Rows.Add(R);
                }
            }

            // Sorts by count, highest first; the placeholder row is only added afterwards, when
            // the input had no rows.
            HelperClass.qSortIntDt(ref OutputDT, "DTCount", false);
            if (OutputDT.Rows.Count == 0)
            {
                DataRow R = OutputDT.NewRow();
                R[ColName] = "NO INFORMATION";
                R["DTCount"] = 0;
                OutputDT.Rows.Add(R);
            }

            return OutputDT;
        }

        /// <summary>
        /// Like DataTableCount, but each group also accumulates SumColName into a Single column.
        /// Later values that fail to parse add 0.
        /// </summary>
        public static DataTable DataTableSum(DataTable inputDataTable, string ColName, string SumColName)
        {
            DataTable OutputDT = new DataTable();

            OutputDT.Columns.Add(ColName);
            OutputDT.Columns.Add("DTCount");
            OutputDT.Columns["DTCount"].DataType = typeof(System.Int32);
            OutputDT.Columns.Add("Sum");
            OutputDT.Columns["Sum"].DataType = typeof(System.Single);

            for (int i = 0; i < inputDataTable.Rows.Count; i++)
            {
                int result = HelperClass.isExistInDatatable(OutputDT, ColName, inputDataTable.Rows[i][ColName]);
                if (result >= 0)
                {
                    OutputDT.Rows[result]["DTCount"] = int.Parse(OutputDT.Rows[result]["DTCount"].ToString()) + 1;
                    OutputDT.Rows[result]["Sum"] = Convert2Float(OutputDT.Rows[result]["Sum"], 0) + Convert2Float(inputDataTable.Rows[i][SumColName], 0);
                }
                else
                {
                    DataRow R = OutputDT.NewRow();
                    R[ColName] = inputDataTable.Rows[i][ColName];
                    // The first value of a group is stored as is, while later ones go through
                    // Convert2Float, where an empty or unparsable value adds 0.
                    R["Sum"] = inputDataTable.Rows[i][SumColName];
                    R["DTCount"] = 1;
                    OutputDT.Rows.Add(R);
                }
            }

            // Sorting on "Sum" goes through Convert2Int, so groups are ordered by the integer part
            // of their sums, largest first.
            HelperClass.qSortIntDt(ref OutputDT, "Sum", false);
            if (OutputDT.Rows.Count == 0)
            {
                DataRow R = OutputDT.NewRow();
                R[ColName] = "NO INFORMATION";
                R["Sum"] = 0;
                R["DTCount"] = 0;
                OutputDT.Rows.Add(R);
            }

            return OutputDT;
        }

        #endregion



        /// <summary>
        /// Rounds to 2 places, adds a comma every 3 integer digits, and puts the currency text
        /// first. Example: 1234567.5 with "$" gives "$1,234,567.50". Unparsable input counts as 0.
        /// </summary>
        public static string Number2StrMoney(object inputObject, string Currency)
        {
            double Input = Convert2Double(inputObject, 0);
            Input = Math.Round(Input, 2);
            string output = Input.ToString();

            // ".00" is added when there is no "." at all and one decimal digit is padded to two;
            // the split assumes "." is the culture's decimal separator.
            if (output.IndexOf(".") < 0)
                output += ".00";

            string last = output.Substring(output.IndexOf(".")).PadRight(3, '0');
            string first = output.Substring(0, output.IndexOf("."));

            int count = 0;
            output = "";

            // Works from the right so that commas fall every 3 digits; a minus sign gets no comma,
            // so -123456 gives "-123,456".
            for (int i = first.Length - 1; i >= 0; i--)
            {
                if (count % 3 == 0 && count != 0 && first[i] != '-')
                {
                    output = "," + output;
                }
                output = first[i] + output;
                count++;
            }

            output = Currency + output + last;

            return output;
        }
        /// <summary>
        /// Same formatting as the overload above with "£" as the currency text.
        /// </summary>
        public static string Number2StrMoney(object inputObject)
        {

            double Input = Convert2Double(inputObject, 0);
            Input = Math.Round(Input, 2);
            string output = Input.ToString();

            if (output.IndexOf(".") < 0)
                output += ".00";

            string last = output.Substring(output.IndexOf(".")).PadRight(3, '0');
            string first = output.Substring(0, output.IndexOf("."));

            int count = 0;
            output = "";

            for (int i = first.Length - 1; i >= 0; i--)
            {
                if (count % 3 == 0 && count != 0 && first[i] != '-')
                {
                    output = "," + output;
                }
                output = first[i] + output;
                count++;
            }

            output = "£" + output + last;

            return output;
        }
    }



}
