/*
 * Holds one fixed-width payroll hours record as five text fields. The record can be filled from a
 * DataRow with matching column names or copied from another record. The main loop rebuilds records
 * from sorted table rows and keeps a copy of the previous one for comparison.
 */
using System;
using System.Data;

namespace ScrubPayrollHoursFile.App_Code
{
    public class FileRow
    {
        private string _StoreID;
        private string _Data;
        private string _SSN;
        private string _Sequence;
        private string _Footer;

        public FileRow() { }

        public string StoreID
        {
            get { return _StoreID; }
            set { _StoreID = value; }
        }

        public string Data
        {
            get { return _Data; }
            set { _Data = value; }
        }

        public string SSN
        {
            get { return _SSN; }
            set { _SSN = value; }
        }

        public string Sequence
        {
            get { return _Sequence; }
            set { _Sequence = value; }
        }

        public string Footer
        {
            get { return _Footer; }
            set { _Footer = value; }
        }

        /// <summary>
        /// Reads the five columns by name. If any lookup or conversion throws, every field is reset
        /// to an empty string, so a partly filled record is not left behind.
        /// </summary>
        public void FillFromDataRow(DataRow dr)
        {
            try
            {
                StoreID = dr["StoreID"].ToString();
                Data = dr["Data"].ToString();
                SSN = dr["SSN"].ToString();
                Sequence = dr["Sequence"].ToString();
                Footer = dr["Footer"].ToString();
            }
            catch (Exception)
            {
                //well this shouldn't happen, but jic
                _StoreID = "";
                _Data = "";
                _SSN = "";
                _Sequence = "";
                _Footer = "";
            }
        }

        /// <summary>
        /// Copies field values rather than keeping a reference, so this record keeps its own values
        /// after the caller replaces the source record.
        /// </summary>
        public void Copy(FileRow fr)
        {
            _StoreID = fr.StoreID;
            _Data = fr.Data;
            _SSN = fr.SSN;
            _Sequence = fr.Sequence;
            _Footer = fr.Footer;
        }
    }
}
