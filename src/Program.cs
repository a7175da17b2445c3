/*
 * A command-line tool that splits a fixed-width payroll hours file into records whose store and
 * SSN pair occurs once and records whose pair occurs more than once. It reads and sorts the input
 * into a DataTable, then walks the sorted rows collecting runs of the same store and SSN.
 * Single-row runs go to one collection and every row of a longer run goes to the other, and both
 * are then written with renumbered sequences. A failure at any stage prints a message and returns
 * 1; success returns 0.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;

namespace ScrubPayrollHoursFile
{
    class Program
    {
        static int Main(string[] args)
        {
            #region put your arguments help information here
            StringBuilder usage = new StringBuilder();
            usage.Append("\r\n");
            usage.Append("\r\n");
            usage.Append("************************************************\r\n");
            usage.Append("\r\n");
            usage.Append("Required Arguments: [PayrollHoursFile], [GoodOuputFile], [BadOutputFile]\r\n");
            usage.Append("\r\n");
            usage.Append("Usage: ScrubPayrollHoursFile E:\\Poll\\Interface\\HR\\sgushrs1_orig.txt \r\n");
            usage.Append("E:\\Poll\\Interface\\HR\\sgushrs1.txt E:\\Poll\\Interface\\HR\\sgushrs1_good.txt\r\n");
            usage.Append("\r\n");
            usage.Append("************************************************\r\n");
            usage.Append("\r\n");


            #endregion

            #region parse arguments here
            string PayrollHoursFile = "";
            string GoodOuputFile = "";
            string BadOutputFile = "";

            int numArgs = args.Length;
            // Exactly three arguments are required. A help token is only recognised as the first
            // of three arguments, since any other count prints the wrong-count message.
            if (numArgs == 3)
            {
                if (args[0] == "?" || args[0] == "/?" || args[0] == "help" || args[0] == "?help")
                {
                    Console.Write(usage.ToString());
                    return 1;
                }
                else
                {
                    PayrollHoursFile = args[0];
                    GoodOuputFile = args[1];
                    BadOutputFile = args[2];
                }
            }
            else
            {
                Console.Write("Wrong # of arguments." + usage.ToString());
                return 1;
            }
            #endregion

            #region Program Logic
            App_Code.FileRowCollection FileRows = new App_Code.FileRowCollection();
            App_Code.FileRowCollection goodRows = new App_Code.FileRowCollection();
            App_Code.FileRowCollection badRows = new App_Code.FileRowCollection();
            DataTable FileRowsAsDataTable = new DataTable();
            
            try
            {
                FileRows.FillFromFile(PayrollHoursFile);
                FileRowsAsDataTable = FileRows.ConvertToDataTable();
            }
            catch (Exception e)
            {
                Console.WriteLine("Error Reading '" + PayrollHoursFile);
                Console.WriteLine("\r\n");
                Console.WriteLine(e.Message);
                return 1;
            }


            try
            {
                App_Code.FileRowCollection dupsInStore = new App_Code.FileRowCollection();
                // Starts with null fields while FillFromDataRow yields non-null strings, so the
                // first row never matches and opens the first run.
                App_Code.FileRow lastFilerow = new App_Code.FileRow();

                foreach(DataRow dr in FileRowsAsDataTable.Rows)
                {
                    App_Code.FileRow fr = new App_Code.FileRow();

                    fr.FillFromDataRow(dr);

                    // This only groups correctly because the table is sorted by StoreID then SSN,
                    // which makes equal pairs adjacent.
                    if (fr.StoreID == lastFilerow.StoreID && fr.SSN == lastFilerow.SSN)
                    {
                        #region added to dups if storeIDs and Payroll numbers are the same
                       
                        dupsInStore.Add(fr);
                        #endregion
                    }
                    else
                    {
                        #region move dups in working var to 'bad rows' and place new filerow into working var


                        // Flushes the finished run before starting a new one. One row goes to
                        // goodRows, two or more all go to badRows, and zero happens only on the
                        // first row. For rows A/1, A/1, A/2, both A/1 rows go to badRows and A/2
                        // goes to goodRows at the final flush.
                        switch (dupsInStore.Count)
                        {
                            case 1:
                                goodRows.Add(dupsInStore[0]);
                                break;
                            default:
                                foreach(App_Code.FileRow _fr in dupsInStore)
                                {
                                    badRows.Add(_fr);
                                }
                                break;
                            case 0:
                                break;
                        }
                        dupsInStore.Clear();
                        dupsInStore.Add(fr);
                        #endregion    
                    }
                    // Copies values into the single lastFilerow instance rather than pointing it
                    // at fr.
                    lastFilerow.Copy(fr);
                }

                // The loop flushes only when a new pair appears, so the last run is flushed here
                // or it would be lost.
                switch (dupsInStore.Count)
                {
                    case 1:
                        goodRows.Add(dupsInStore[0]);
                        break;
                    default:
                        foreach (App_Code.FileRow _fr in dupsInStore)
                        {
                            badRows.Add(_fr);
                        }
                        break;
                    case 0:
                        break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error Processing Results.");
                Console.WriteLine("\r\n");
                Console.WriteLine(e.Message);
                return 1;
            }

            try
            {
                // The good file is written first, so if that write fails the bad file is not
                // written at all.
                goodRows.WriteFile(GoodOuputFile);
                badRows.WriteFile(BadOutputFile);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error Writing Output Files.");
                Console.WriteLine("\r\n");
                Console.WriteLine(e.Message);
                return 1;
            }

            #endregion

            return 0;
        }
    }
}
