namespace ObneBex.SYS.ViewModel
{
    /// <summary>
    /// 页面数据模型
    /// </summary>
    public class ViewPageModel<T1, T2, T3> : ViewOpModel
    {
        /// <summary>
        /// Starting at "" lets views print the metadata without null checks when a controller never
        /// sets it.
        /// </summary>
        private string title = "";
        private string keywords = "";
        private string description = "";
        private string author = "";
        private string copyright = "";
        private string url = "";
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

        /// <summary>
        /// 关键字
        /// </summary>
        public string KeyWords
        {
            get
            {
                return keywords;
            }
            set
            {
                keywords = value;
            }
        }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }
        /// <summary>
        /// 文档作者
        /// </summary>
        public string Author
        {
            get
            {
                return author;
            }
            set
            {
                author = value;
            }
        }

        /// <summary>
        /// 版权说明
        /// </summary>
        public string Copyright
        {
            get
            {
                return copyright;
            }
            set
            {
                copyright = value;
            }
        }
        /// <summary>
        /// 分享URL
        /// </summary>
        public string Url
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
            }
        }
        /// <summary>
        /// Each data slot holds default(T) until assigned. For the DataTable and object types used
        /// by the controllers above, that is null.
        /// </summary>
        private T1 _data1;
        public T1 Data1
        {
            get
            {
                return _data1;
            }
            set
            {
                _data1 = value;
            }
        }
        private T2 _data2;
        public T2 Data2
        {
            get
            {
                return _data2;
            }
            set
            {
                _data2 = value;
            }
        }
        private T3 _data3;
        public T3 Data3
        {
            get
            {
                return _data3;
            }
            set
            {
                _data3 = value;
            }
        }
        public ViewPageModel()
        {
        }
        /// <summary>
        /// Fills all three slots in one step, as an alternative to setting Data1 to Data3 one by
        /// one.
        /// </summary>
        public ViewPageModel(T1 data1, T2 data2, T3 data3)
        {
            _data1 = data1;
            _data2 = data2;
            _data3 = data3;
        }
    }
}
