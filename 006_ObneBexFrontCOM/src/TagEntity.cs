/*
 * Represents one node of the destination tag tree, with children held as IDs and resolved through
 * Config's static tag array. Static helpers look up tags by ID or pinyin, build titles, collect
 * the nearby TFID 6 or 8 tags under a tag, and walk up parents to decide whether a tag sits under
 * 433.
 */
using System.Linq;
using System.Collections;

namespace ObneBex.Front.COM
{
    public class TagEntity
    {
        public int TagID = 0;
        public string PinYin = "";
        public string TagName = "";
        public int TopTagID = 0;
        public int OrderID = 0;
        public int Depth = 0;
        public int TFID = 0;
        public string EName = "";
        public string ABCIndex = "";
        public int ChildCount = 0;
        /// <summary>
        /// 是否有景点
        /// </summary>
        public bool IsSights = false;
        /// <summary>
        /// Starts empty rather than null, so loops over children work for leaf tags and tags that
        /// were never loaded.
        /// </summary>
        public int[] ChildTagIDArray = new int[0];
        public TagEntity[] ExpandTagEntityArray = new TagEntity[0];

        public static TagEntity Get(int tagID)
        {
            return Config.GetTagEntity(tagID);
        }
        /// <summary>
        /// Returns "" instead of null for an ID with no tag, but still throws for an ID past the
        /// end of the array.
        /// </summary>
        public static string GetTagName(int tagID)
        {
            TagEntity tag = (TagEntity)Config.GetTagEntity(tagID);
            if (tag != null)
            {
                return tag.TagName;
            }
            return "";
        }
        public static TagEntity Get(string pinyin)
        {
            return Config.GetTagEntity(pinyin);
        }

        /// <summary>
        /// 根据目的地获取季节游标题
        /// </summary>
        /// <param name="tagEntity"></param>
        /// <returns></returns>
        public static string GetTagTitle(TagEntity tagEntity,int model = 0)
        {
            var title = new string[] { "旅游","旅游线路","旅游报价" };
            // Example: TagID 9, Depth 1, OrderID 0, TFID 0 gives 8, so model 0 picks index 2,
            // "旅游报价", and model 1 picks index 0, "旅游". A negative result is clamped to index 0.
            var d = tagEntity.Depth ^ tagEntity.OrderID ^ tagEntity.TagID ^ tagEntity.TFID;
            d += model;
            if (d < 0)
            {
                d = 0;
            }
            return tagEntity.TagName + title[d % title.Length];
        }

        /// <summary>
        /// 获取目的地下级标签
        /// </summary>
        /// <param name="tageID"></param>
        /// <returns></returns>
        public static int[] GetJinDianTagIDArray(int tageID)
        {
            ArrayList tmpArray = new ArrayList();
            // Looks at most two levels down. A TFID 6 or 8 child is taken as it is, and any other
            // child contributes only its own TFID 6 or 8 children, in child order. Every child ID
            // must be a loaded tag, because Get indexes the array directly.
            var chindFirstTagIdS = Get(tageID).ChildTagIDArray;
            foreach (var item in chindFirstTagIdS)
            {
                var firstTag = Get(item);
                if (firstTag.TFID != 6 && firstTag.TFID != 8)
                {
                    var chindSecondTagIDS = Get(firstTag.TagID).ChildTagIDArray;
                    foreach (var item2 in chindSecondTagIDS)
                    {
                        var secondTag = Get(item2);
                        if (secondTag.TFID == 6 || secondTag.TFID == 8)
                        {
                            tmpArray.Add(item2);
                        }
                    }
                }
                else
                {
                    tmpArray.Add(item);
                }
            }
            // ArrayList.ToArray(typeof(int)) unboxes the stored ints into a typed int[].
            return (int[])tmpArray.ToArray(typeof(int));
        }

        /// <summary>
        /// 是否出境
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        public static bool ISChuJing(TagEntity tag)
        {
            // Walks up parents for at most 10 steps. It returns true once the current tag is 433
            // or its parent is, and false once the parent is 0 or 2 or the tag is 2. Example: a
            // tag whose parent's parent is 433 returns true on the second step. A chain still
            // undecided after 10 steps returns false.
            var tempTag = tag;
            for (int i = 0; i < 10; i++)
            {
                if (tempTag.TopTagID == 433 || tempTag.TagID == 433)
                {
                    return true;
                }
                else if (tempTag.TopTagID == 0 || tempTag.TopTagID == 2 || tempTag.TagID == 2)
                {
                    return false;
                }
                tempTag = Get(tempTag.TopTagID);
            }
            return false;
        }
    }
}
