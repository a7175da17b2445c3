/*
 * A typed list of payroll records that parses a fixed-width text file into records, builds a
 * DataTable from them sorted by store and SSN, and writes records back out as fixed-width lines
 * with fresh sequence numbers. The main program calls FillFromFile and then ConvertToDataTable to
 * get rows grouped by store and SSN, and finally calls WriteFile on each result collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;

namespace ScrubPayrollHoursFile.App_Code
{
    public class FileRowCollection : System.Collections.CollectionBase
    {
        public FileRowCollection() { }

        public FileRow this[int index]
        {
            get { return (FileRow)List[index]; }
            set { List[index] = value; }
        }

        public int Add(FileRow value)
        {
            return (List.Add(value));
        }

        public void Remove(FileRow value)
        {
            List.Remove(value);
        }

        public bool Contains(FileRow value)
        {
            return (List.Contains(value));
        }

        public int IndexOf(FileRow value)
        {
            return (List.IndexOf(value));
        }

        /// <summary>
        /// Each line must be at least 101 characters: 4 store, 74 data, 9 SSN, 12 sequence and 2
        /// footer characters. A shorter line makes Substring throw and stops the read, and any
        /// characters past offset 101 are dropped.
        /// </summary>
        public void FillFromFile(string fileName)
        {
            using (StreamReader sr = new StreamReader(fileName))
            {
                String Line;
                // Read lines from the file until there are no more lines.
                while ((Line = sr.ReadLine()) != null)
                {
                    FileRow fr = new FileRow();
                    fr.StoreID = Line.Substring(0, 4);
                    fr.Data = Line.Substring(4,74);
                    fr.SSN = Line.Substring(78, 9);
                    fr.Sequence = Line.Substring(87, 12);
                    fr.Footer = Line.Substring(99,2);
                    Add(fr);
                }
            }
        }

        /// <summary>
        /// Opens in overwrite mode, so an existing file is replaced and an empty collection leaves
        /// an empty file.
        /// </summary>
        public void WriteFile(string fileName)
        {
            using (StreamWriter sw = new StreamWriter(fileName, false))//second var is whether to append or not
            {
                // we renumber the sequence sequentially now
                Int32 sequence = 0;
                string line;
                string paddedSeq;

                foreach (FileRow fr in this)
                {
                    line = "";
                    sequence++;

                    // The sequence counts from 1 in collection order and is left-padded to the
                    // 12-character field width, so the third row gets 000000000003. The Sequence
                    // value read from input is not written.
                    paddedSeq = sequence.ToString();
                    paddedSeq = paddedSeq.PadLeft(12, '0');
                    
                    line += fr.StoreID;
                    line += fr.Data;
                    line += fr.SSN;
                    line += paddedSeq;
                    line += fr.Footer;
                    sw.WriteLine(line);
                }
            }
        }

        public DataTable ConvertToDataTable()
        {
            DataTable dt = new DataTable();

            // The columns are added without a type, so they hold strings and the sort compares
            // text rather than numbers.
            dt.Columns.Add("StoreID");
            dt.Columns.Add("Data");
            dt.Columns.Add("SSN");
            dt.Columns.Add("Sequence");
            dt.Columns.Add("Footer");
            foreach (FileRow fr in this)
            {
                dt.Rows.Add(fr.StoreID, fr.Data, fr.SSN, fr.Sequence, fr.Footer);
            }

            // have to sort it too
            SortDataTable(dt, "StoreID, SSN");

            return dt;
        }

        /// <summary>
        /// Selects the rows in sort order and copies their values into an empty clone. It then
        /// clears the original and re-adds the rows in that order, so the caller's existing table
        /// reference ends up sorted in place.
        /// </summary>
        private static void SortDataTable(DataTable dt, string sort)
        {
            DataTable dtSorted = dt.Clone();
            int rowCount = dt.Rows.Count;

            DataRow[] foundRows = dt.Select(null, sort);
            for (int i = 0; i < rowCount; i++)
            {
                object[] fieldValues = new object[dt.Columns.Count];
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    fieldValues[j] = foundRows[i][j];
                }
                DataRow temprow = dtSorted.NewRow();
                temprow.ItemArray = fieldValues;
                dtSorted.Rows.Add(temprow);
            }// for i

            dt.Rows.Clear();

            for (int i = 0; i < dtSorted.Rows.Count; i++)
            {
                object[] fieldValues = new object[dt.Columns.Count];
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    fieldValues[j] = dtSorted.Rows[i][j];
                }
                DataRow temprow = dt.NewRow();
                temprow.ItemArray = fieldValues;
                dt.Rows.Add(temprow);
            }// for i

        }
    }
}
