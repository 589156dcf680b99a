/*
 * Holds one MIRDTLM record together with the status, security and audit values used by the
 * UID02812B panel. Properties tagged with AttributeMapping name either table MIRDTLM or VARIABLE.
 * The status, security, audit, Wxf and temporary fields carry no mapping. String fields start
 * empty, numbers start at zero, and DATA_STATUS_CODE starts as "Unproven"; the UI action compares
 * that value with "Verified" before it shows a retrieved record. Exceptions collects
 * LogisticException objects, and the UI action treats an empty list as success. PK_DATA builds its
 * key text from MI_DT alone.
 */
using Dot.StreamObject;
using Ixlelin.Framework.Util;
using System;
using System.Collections.Generic;

namespace Ixlelin.UserPanel
{
    public class UID02812BE :EntityObject
    {

        /// <summary>
        /// 單號
        /// </summary>
        private string _MI_NO = "";
        /// <summary>
        /// MI_NO maps to column MI_NO of MIRDTLM. The UI action overwrites it before every
        /// retrieval with the XMI_NO value stored for panel UID02812A.
        /// </summary>
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "MI_NO")]
        public string MI_NO
        {
            get { return _MI_NO; }
            set { _MI_NO = value; }
        }

        /// <summary>
        /// 日期：(DATE)
        /// </summary>
        private string _MI_DT = "";
        /// <summary>
        /// MI_DT is held as a string, not a DateTime, and it is the only value PK_DATA puts into
        /// the key. The PICKUP branch of the UI action fills it from the event options.
        /// </summary>
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "MI_DT")]
        public string MI_DT
        {
            get { return _MI_DT; }
            set { _MI_DT = value; }
        }

        private string _COMP_CODE = "";
        /// <summary>
        /// COMP_CODE is tagged with table name VARIABLE rather than MIRDTLM. TRANS_CODE, WH_CODE,
        /// TRANS_DATE, both item names and UOM_CODE are tagged the same way.
        /// </summary>
        [AttributeMapping(TableName = "VARIABLE", ColumnName = "COMP_CODE")]
        public string COMP_CODE
        {
            get { return _COMP_CODE; }
            set { _COMP_CODE = value; }
        }

        /// <summary>
        /// 項次
        /// </summary>
        private int _SERIAL_NO = 0;
        /// <summary>
        /// SERIAL_NO is an int starting at 0, so an entity that was never filled carries serial 0
        /// rather than an empty value.
        /// </summary>
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "SERIAL_NO")]
        public int SERIAL_NO
        {
            get { return _SERIAL_NO; }
            set { _SERIAL_NO = value; }
        }

        private string _TRANS_CODE = "";
        [AttributeMapping(TableName = "VARIABLE", ColumnName = "TRANS_CODE")]
        public string TRANS_CODE
        {
            get { return _TRANS_CODE; }
            set { _TRANS_CODE = value; }
        }

        private string _WH_CODE = "";
        [AttributeMapping(TableName = "VARIABLE", ColumnName = "WH_CODE")]
        public string WH_CODE
        {
            get { return _WH_CODE; }
            set { _WH_CODE = value; }
        }

        /// <summary>
        /// 出庫日
        /// </summary>
        private DateTime _TRANS_DATE;
        /// <summary>
        /// _TRANS_DATE has no initializer, so it starts as default(DateTime), which is
        /// DateTime.MinValue, unlike the string fields that start empty.
        /// </summary>
        [AttributeMapping(TableName = "VARIABLE", ColumnName = "TRANS_DATE")]
        public DateTime TRANS_DATE
        {
            get { return _TRANS_DATE; }
            set { _TRANS_DATE = value; }
        }

        /// <summary>
        /// 工令開立日:
        /// </summary>
        private string _TRANS_WO_DT = "";
        /// <summary>
        /// TRANS_WO_DT is a string even though its comment names a date, so this class does no date
        /// parsing or range check on it.
        /// </summary>
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "TRANS_WO_DT")]
        public string TRANS_WO_DT
        {
            get { return _TRANS_WO_DT; }
            set { _TRANS_WO_DT = value; }
        }

        /// <summary>
        /// 工令編碼:(STRING)
        /// </summary>
        private string _TRANS_WO_NO = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "TRANS_WO_NO")]
        public string TRANS_WO_NO
        {
            get { return _TRANS_WO_NO; }
            set { _TRANS_WO_NO = value; }
        }

        /// <summary>
        /// 料件(STRING)
        /// </summary>
        private string _ITEM_NO = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "ITEM_NO")]
        public string ITEM_NO
        {
            get { return _ITEM_NO; }
            set { _ITEM_NO = value; }
        }

        /// <summary>
        /// 料號名稱一:(STRING)
        /// </summary>
        private string _ITEM_NAME01 = "";
        [AttributeMapping(TableName = "VARIABLE", ColumnName = "ITEM_NAME01")]
        public string ITEM_NAME01
        {
            get { return _ITEM_NAME01; }
            set { _ITEM_NAME01 = value; }
        }

        /// <summary>
        /// 料號單位:(STRING)
        /// </summary>
        private string _UOM_CODE = "";
        [AttributeMapping(TableName = "VARIABLE", ColumnName = "UOM_CODE")]
        public string UOM_CODE
        {
            get { return _UOM_CODE; }
            set { _UOM_CODE = value; }
        }

        /// <summary>
        /// 料號名稱二:(STRING)
        /// </summary>
        private string _ITEM_NAME02 = "";
        [AttributeMapping(TableName = "VARIABLE", ColumnName = "ITEM_NAME02")]
        public string ITEM_NAME02
        {
            get { return _ITEM_NAME02; }
            set { _ITEM_NAME02 = value; }
        }

        /// <summary>
        /// 傳票單號
        /// </summary>
        private string _TRANS_UDFX1 = "";
        /// <summary>
        /// TRANS_UDFX1, TRANS_UDFX3 and TRANS_UDFX4 map to the MIRDTLM columns of the same names.
        /// All three are among the ten columns the UI action searches for ZZLOOKUP_ANY_COLUMN,
        /// while TRANS_QTY and SERIAL_NO are not.
        /// </summary>
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "TRANS_UDFX1")]
        public string TRANS_UDFX1
        {
            get { return _TRANS_UDFX1; }
            set { _TRANS_UDFX1 = value; }
        }

        /// <summary>
        /// 料件大類:(STRING)
        /// </summary>
        private string _TRANS_UDFX3 = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "TRANS_UDFX3")]
        public string TRANS_UDFX3
        {
            get { return _TRANS_UDFX3; }
            set { _TRANS_UDFX3 = value; }
        }

        /// <summary>
        /// 料件中類:(STRING)
        /// </summary>
        private string _TRANS_UDFX4 = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "TRANS_UDFX4")]
        public string TRANS_UDFX4
        {
            get { return _TRANS_UDFX4; }
            set { _TRANS_UDFX4 = value; }
        }

        /// <summary>
        /// 數量
        /// </summary>
        private decimal _TRANS_QTY = 0;
        /// <summary>
        /// TRANS_QTY is decimal and starts at 0. This class does no sign or range check, so any
        /// value set here is passed on as it is.
        /// </summary>
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "TRANS_QTY")]
        public decimal TRANS_QTY
        {
            get { return _TRANS_QTY; }
            set { _TRANS_QTY = value; }
        }

        /// <summary>
        /// 製程
        /// </summary>
        private string _REFX_NO = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "REFX_NO")]
        public string REFX_NO
        {
            get { return _REFX_NO; }
            set { _REFX_NO = value; }
        }

        /// <summary>
        /// 鑄編號
        /// </summary>
        private string _TRANS_RMK = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "TRANS_RMK")]
        public string TRANS_RMK
        {
            get { return _TRANS_RMK; }
            set { _TRANS_RMK = value; }
        }


         /// <summary>
         /// Exceptions is a public field that each instance initializes to an empty list. The UI
         /// action commits only when the list returned by the business component is empty, and in
         /// every case it hands that list to the view.
         /// </summary>
         public List<LogisticException> Exceptions = new List<LogisticException>();

        /// <summary>
        /// 資料活動碼:(CODE)
        /// </summary>
        private string _DATA_ATVT_CODE = "";
        public string DATA_ATVT_CODE
        {
            get { return _DATA_ATVT_CODE; }
            set { _DATA_ATVT_CODE = value; }
        }
        /// <summary>
        /// 訊號燈號:(CODE)
        /// </summary>
        private string _DATA_STATUS_CODE = "Unproven";
        /// <summary>
        /// Starts as "Unproven". OnRetrieve in the UI action copies a retrieved entity into the
        /// view only when this reads "Verified", so any other value leaves the view's entity as it
        /// was.
        /// </summary>
        public string DATA_STATUS_CODE
        {
            get { return _DATA_STATUS_CODE; }
            set { _DATA_STATUS_CODE = value; }
        }
        /// <summary>
        /// 系統活動碼:(CODE)
        /// </summary>
        private string _ATVT_CODE = "";
        public string ATVT_CODE
        {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }

        /// <summary>
        /// 暫存資料:(STRING)
        /// </summary>
        private string _P_DATA = "";
        /// <summary>
        /// P_DATA is string storage with no mapping, and nothing in this class reads it.
        /// </summary>
        public string P_DATA
        {
            get { return _P_DATA; }
            set { _P_DATA = value; }
        }

        /// <summary>
        /// Each entity creates its own Wxf instance. The setter can replace it and does not reject
        /// null.
        /// </summary>
        private Wxf _Wxf = new Wxf();
        public Wxf Wxf
        {
            get { return _Wxf; }
            set { _Wxf = value; }
        }

        /// <summary>
        /// 主鍵資料
        /// </summary>
        public string PK_DATA
        {
            // Builds "MI_DT=" followed by MI_DT and hands the result to ZZGeneral.Base64Encoder;
            // when MI_DT is empty the text passed is just "MI_DT=". MI_NO and SERIAL_NO are not
            // part of the key. The MI_DT key and the '=' separator are what the PICKUP branch of
            // the UI action reads back, with DecodeBase64 set.
            get { return ZZGeneral.Base64Encoder("MI_DT=" + MI_DT); }
        }

        /// <summary>
        /// 使用者查核碼 1
        /// </summary>
        private string _USECURITY_CODE1 = "";
        /// <summary>
        /// The six USECURITY_CODE strings start empty and are plain storage; nothing in this class
        /// reads them.
        /// </summary>
        public string USECURITY_CODE1
        {
            get { return _USECURITY_CODE1; }
            set { _USECURITY_CODE1 = value; }
        }

        /// <summary>
        /// 使用者查核碼 2
        /// </summary>
        private string _USECURITY_CODE2 = "";
        public string USECURITY_CODE2
        {
            get { return _USECURITY_CODE2; }
            set { _USECURITY_CODE2 = value; }
        }

        /// <summary>
        /// 使用者查核碼 3
        /// </summary>
        private string _USECURITY_CODE3 = "";
        public string USECURITY_CODE3
        {
            get { return _USECURITY_CODE3; }
            set { _USECURITY_CODE3 = value; }
        }

        /// <summary>
        /// 使用者查核碼 4
        /// </summary>
        private string _USECURITY_CODE4 = "";
        public string USECURITY_CODE4
        {
            get { return _USECURITY_CODE4; }
            set { _USECURITY_CODE4 = value; }
        }

        /// <summary>
        /// 使用者查核碼 5
        /// </summary>
        private string _USECURITY_CODE5 = "";
        public string USECURITY_CODE5
        {
            get { return _USECURITY_CODE5; }
            set { _USECURITY_CODE5 = value; }
        }

        /// <summary>
        /// 使用者查核碼 6
        /// </summary>
        private string _USECURITY_CODE6 = "";
        public string USECURITY_CODE6
        {
            get { return _USECURITY_CODE6; }
            set { _USECURITY_CODE6 = value; }
        }

        /// <summary>
        /// 使用者查核權限 7
        /// </summary>
        private int _USECURITY_RIGHT = 50;
        /// <summary>
        /// USECURITY_RIGHT is the only security field with a non-zero starting value, 50. It is an
        /// int with no range check.
        /// </summary>
        public int USECURITY_RIGHT
        {
            get { return _USECURITY_RIGHT; }
            set { _USECURITY_RIGHT = value; }
        }


        /// <summary>
        /// 建立日期/申請日期
        /// </summary>
        private string _UZADD_DATE = ""; 
        /// <summary>
        /// The four audit fields are plain strings starting empty, so this class neither parses nor
        /// formats the dates they hold.
        /// </summary>
        public string UZADD_DATE
        {
            get { return _UZADD_DATE; }
            set { _UZADD_DATE = value; }
        }
        /// <summary>
        /// 建立程式/申請人
        /// </summary>
        private string _UZADD_USER = "";
        public string UZADD_USER
        {
            get { return _UZADD_USER; }
            set { _UZADD_USER = value; }
        }

        /// <summary>
        /// 修改日期/申請日期
        /// </summary>
        private string _UZCHG_DATE = "";
        public string UZCHG_DATE
        {
            get { return _UZCHG_DATE; }
            set { _UZCHG_DATE = value; }
        }

        /// <summary>
        /// 修改程式/申請人
        /// </summary>
        private string _UZCHG_USER = "";
        public string UZCHG_USER
        {
            get { return _UZCHG_USER; }
            set { _UZCHG_USER = value; }
        }

    }
}
