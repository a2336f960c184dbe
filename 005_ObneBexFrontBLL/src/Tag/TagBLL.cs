/*
 * Handles tag records: it expands a tag, shifts a tag's OrderID and Depth, and picks neighbouring
 * sibling tags. AdjoinOrderIDTag reads all tags from the cache through ListAllCacheTag and
 * statistics through serviceBLL.AnalysisBLL. It then walks one tag's siblings and keeps a window
 * of qualifying IDs, using MoveSomeElementsToTheEnd to drop the oldest when the window is full.
 * Errors there are logged, and the partly filled array is returned.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Obrobex.DBUtility;

using ObneBex.Front.DAL;
using ObneBex.Front.COM;
using ObneBex.Front.BLL;

namespace ObneBex.Front.BLL.Tag
{
    public class TagBLL : BaseBLL
    {
        public TagBLL(ServiceBLL _serviceBLL)
            : base(_serviceBLL)
        {
            tbName = "";
            pk = "";
        }

        public DataTable ListExpand(string tagID)
        {
            if (string.IsNullOrWhiteSpace(tagID))
            {
                // A blank tagID is treated as "0".
                tagID = "0";
            }

            return serviceDAL.TagDAL.ListExpand(tagID);
        }

        public void UpdateTagOrderIDandDepth(string tagID, int amount)
        {
            if (string.IsNullOrWhiteSpace(tagID))
            {
                // A blank tagID changes nothing.
                return ;
            }
            DataTable TagEntity = serviceDAL.TagDAL.Read(tagID);
            // An unknown tag, which returns no rows, changes nothing.
            if (TagEntity.Rows.Count > 0)
            {
                int OrderID = ReadTableField.GetIntT1Row(TagEntity, "OrderID");
                int Depth = ReadTableField.GetIntT1Row(TagEntity, "Depth");
                // A positive amount only lifts a negative OrderID, e.g. OrderID -1 with amount 1
                // gives 0, and Depth is left alone. Nothing caps the result, so -1 with amount 5
                // becomes 4.
                if (amount > 0)
                {
                    if (OrderID < 0) 
                    {
                        OrderID += amount;
                        serviceDAL.TagDAL.UpdateOrderID(tagID, OrderID.ToString());
                    }
                }
                else
                {
                    // A zero or negative amount lowers OrderID when it is at least 0 and Depth
                    // when it is at least 1, e.g. OrderID 0, Depth 2 and amount -1 give -1 and 1.
                    // An amount of 0 rewrites both values unchanged.
                    if (OrderID >= 0)
                    {
                        OrderID += amount;
                        serviceDAL.TagDAL.UpdateOrderID(tagID, OrderID.ToString());
                    }
                    if (Depth >= 1)
                    {
                        Depth += amount;
                        serviceDAL.TagDAL.UpdateDepth(tagID, Depth.ToString());
                    }
                }
            }         

        }

        /// <summary>
        /// 查询缓存中的所有栏目
        /// </summary>
        /// <returns></returns>
        public DataTable ListAllCacheTag()
        {
            return serviceDAL.TagDAL.ListAllCacheTag();
        }

        /// <summary>
        ///  得到相邻的栏目ID，置顶的放最后
        /// </summary>
        /// <param name="topTagID">父栏目ID</param>
        /// <param name="tagID">栏目ID,(个数+1),长度+1，最后父栏目ID，其它相邻的栏目。</param>
        /// <param name="num">数量，个数,除父栏目ID和当前栏目ID外，其它相邻的栏目ID的个数。</param>
        /// <returns>String Array=栏目ID，顺序：从由往左，依次倒序。处于最左边的父栏目ID=-1。最右边相邻的栏目ID=0</returns>
        public int[] AdjoinOrderIDTag(int topTagID, int tagID, int num, string classPinYin)
        {
            // Unfilled slots stay 0; num 0 returns an empty array, and a negative num throws here,
            // before the try.
            int[] tagIDs = new int[num];
            for (int r = 0; r < tagIDs.Length; r++)
            {
                tagIDs[r] = 0;
            }
            try
            {
                //-- 从缓存取栏目信息
                DataTable tbTag = ListAllCacheTag();
                //-- 从缓存读取统计数据
                DataTable tbStatisticalAnalysis = serviceBLL.AnalysisBLL.GetStatisticalAnalysis();
                int curr = 0;

                if (tagIDs.Length > 0)
                {
                    // Siblings under topTagID are ordered by highest OrderID first, then by TagID
                    // descending, which fixes the walk order.
                    DataRow[] drs = tbTag.Select("TopTagID=" + topTagID, "OrderID desc,TagID desc");
                    bool start = false;
                    foreach (DataRow dr in drs)
                    {
                        int tagIDtemp = ReadTableField.GetInt(dr["TagID"]);
                        // If the window is already full when the current tag is reached, the IDs
                        // just before it are kept and the walk stops.
                        if (curr == num && tagID == tagIDtemp)
                        {
                            break;
                        }
                        if (tagID == tagIDtemp)
                        {
                            // Marks that the walk has passed the current tag; from here on only
                            // free slots are filled.
                            start = true;
                        }
                        else
                        {
                            if (curr == num && start)
                            {
                                break;
                            }
                            // A sibling counts only if its statistics row has the classPinYin
                            // column at 7 or more. classPinYin is used as a column name, so an
                            // unknown one makes Select throw into the catch.
                            if (tbStatisticalAnalysis.Select(String.Format("{0}>={1} and TagID={2}", classPinYin, "7", tagIDtemp)).Length > 0)
                            {
                                // When curr < num, the slot at curr is filled at j == curr; when
                                // the window is full, the check below runs at j = 0. Trace with
                                // num 2 and qualifying siblings A, B, C, current, D: A gives
                                // [A,0], B gives [A,B], C shifts to [B,A] and overwrites to [B,C],
                                // and the current tag stops the walk. With A, current, D, E and
                                // num 3, the result is [A,D,E].
                                for (int j = 0; j < num; j++)
                                {
                                    if (j == curr)
                                    {
                                        tagIDs[j] = tagIDtemp;
                                        curr++;
                                        break;
                                    }
                                    // --如果满了
                                    if (curr == num)
                                    {
                                        // With num 1 the single slot is simply replaced, since the
                                        // shift helper needs at least two elements.
                                        if (num > 1)
                                        {
                                            tagIDs = MoveSomeElementsToTheEnd(tagIDs, 0, 1);
                                        }
                                        tagIDs[num - 1] = tagIDtemp;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The log path comes from WebConfig, and the exception is not rethrown.
                Obrobex.Function.FilesOP.WriteErrLog(ex.ToString(), WebConfig.AppPath + WebConfig.logsDir, true, true);
            }
            return tagIDs;
        }

        /// <summary>
        /// Move some element to the end of arrays
        /// </summary>
        /// <param name="array"></param>
        /// <param name="startIndex"></param>
        /// <param name="length"></param>
        private static int[] MoveSomeElementsToTheEnd(int[] array, int startIndex, int length)
        {
            // ary is the same array object, so the caller's array is changed in place and also
            // returned.
            int[] ary = array;

            // startIndex must lie between 0 and Length - 2.
            if (startIndex < 0 || startIndex >= ary.Length - 1)
            {
                throw new Exception("startIndex must be greater than 0 and less than " + (ary.Length - 1).ToString());
            }
            // The moved block must end at least one element before the array's end.
            if (startIndex + length + 1 > ary.Length)
            {
                throw new Exception("Please provide a valid length");
            }
            //collect the elements of this array;
            int[] arrayToMove = new int[length];
            for (int i = 0; i < arrayToMove.Length; i++)
            {
                arrayToMove[i] = ary[startIndex + i];
            }
            //move up the element
            for (int i = startIndex; i < ary.Length - length; i++)
            {
                // Elements after the block slide left by length places.
                ary[i] = ary[i + length];
            }
            int k = 0;
            //fill up the end of the array
            for (int i = ary.Length - length; i < ary.Length; i++)
            {
                // The saved block fills the last length places, e.g. [1,2,3,4] with startIndex 0
                // and length 1 becomes [2,3,4,1].
                ary[i] = arrayToMove[k];
                k++;
            }
            return ary;
        }
    }
}
