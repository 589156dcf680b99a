/*
 * Plain data holders for seven tables, each deriving from EntityObject and carrying no logic of
 * its own. Every property is backed by a private field and tagged with an AttributeMapping. Its
 * TableName is the class name without "Entity" and its ColumnName equals the property name, so any
 * code that maps rows takes table and column from these attributes. The classes do not refer to
 * one another; they only repeat some column names, such as MI_NO, ITEM_NO and WH_CODE. String
 * fields start as "" and numeric fields as 0, while DateTime fields have no initializer.
 */
using Dot.StreamObject;
using System;

namespace Ixlelin.Entity
{
    /// <summary>
    /// Twenty-three columns of MIRDTLM: eighteen strings, two ints, one decimal and two DateTimes.
    /// Every attribute in the class names the same table, so one object stands for one MIRDTLM row;
    /// a property added here keeps TableName at MIRDTLM to hold to that.
    /// </summary>
    public class MIRDTLMEntity : EntityObject
    {
        /// <summary>
        /// Starting at "" means a fresh entity reads MI_NO as an empty string rather than null. The
        /// setter has no guard, though, so assigning null stores null and later reads return null.
        /// </summary>
        private string _MI_NO = "";
        /// <summary>
        /// TableName and ColumnName are plain strings that the compiler does not check, so a
        /// misspelt column still compiles and only shows where the mapping is read. Renaming the
        /// property alone leaves the mapped column unchanged.
        /// </summary>
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "MI_NO")]
        public string MI_NO
        {
            get { return _MI_NO; }
            set { _MI_NO = value; }
        }

        /// <summary>
        /// MI_DT is kept as text, not as a DateTime, so nothing here parses or checks it: any
        /// string assigned is returned exactly as given.
        /// </summary>
        private string _MI_DT = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "MI_DT")]
        public string MI_DT
        {
            get { return _MI_DT; }
            set { _MI_DT = value; }
        }

        /// <summary>
        /// An int that starts at 0; nothing in the class assigns a serial, so 0 remains until a
        /// caller sets one.
        /// </summary>
        private int _SERIAL_NO = 0;
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "SERIAL_NO")]
        public int SERIAL_NO
        {
            get { return _SERIAL_NO; }
            set { _SERIAL_NO = value; }
        }

        /// <summary>
        /// TRANS_WO_DT and TRANS_WO_NO are text like MI_DT, with no check on their format or
        /// length.
        /// </summary>
        private string _TRANS_WO_DT = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "TRANS_WO_DT")]
        public string TRANS_WO_DT
        {
            get { return _TRANS_WO_DT; }
            set { _TRANS_WO_DT = value; }
        }

        private string _TRANS_WO_NO = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "TRANS_WO_NO")]
        public string TRANS_WO_NO
        {
            get { return _TRANS_WO_NO; }
            set { _TRANS_WO_NO = value; }
        }

        private string _ITEM_NO = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "ITEM_NO")]
        public string ITEM_NO
        {
            get { return _ITEM_NO; }
            set { _ITEM_NO = value; }
        }

        /// <summary>
        /// The user-defined text columns here are TRANS_UDFX1, TRANS_UDFX3 and TRANS_UDFX4. Each
        /// property maps to the column of its own name, so adding another takes both a field and a
        /// mapped property.
        /// </summary>
        private string _TRANS_UDFX1 = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "TRANS_UDFX1")]
        public string TRANS_UDFX1
        {
            get { return _TRANS_UDFX1; }
            set { _TRANS_UDFX1 = value; }
        }

        private string _TRANS_UDFX3 = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "TRANS_UDFX3")]
        public string TRANS_UDFX3
        {
            get { return _TRANS_UDFX3; }
            set { _TRANS_UDFX3 = value; }
        }

        private string _TRANS_UDFX4 = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "TRANS_UDFX4")]
        public string TRANS_UDFX4
        {
            get { return _TRANS_UDFX4; }
            set { _TRANS_UDFX4 = value; }
        }

        /// <summary>
        /// decimal holds the quantity in base ten, so a value such as 0.1 is exact: adding 0.1
        /// three times gives exactly 0.3, which double would not. It starts at 0.
        /// </summary>
        private decimal _TRANS_QTY = 0;
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "TRANS_QTY")]
        public decimal TRANS_QTY
        {
            get { return _TRANS_QTY; }
            set { _TRANS_QTY = value; }
        }

        private string _REFX_NO = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "REFX_NO")]
        public string REFX_NO
        {
            get { return _REFX_NO; }
            set { _REFX_NO = value; }
        }

        private string _TRANS_RMK = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "TRANS_RMK")]
        public string TRANS_RMK
        {
            get { return _TRANS_RMK; }
            set { _TRANS_RMK = value; }
        }

        /// <summary>
        /// Without an initializer this field holds default(DateTime), which is DateTime.MinValue,
        /// so a new entity's add date reads MinValue until set. Since a DateTime is never null, a
        /// test for an unset date must compare with DateTime.MinValue.
        /// </summary>
        private DateTime _ZADD_DATE;
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "ZADD_DATE")]
        public DateTime ZADD_DATE
        {
            get { return _ZADD_DATE; }
            set { _ZADD_DATE = value; }
        }

        /// <summary>
        /// ZADD_USER pairs with ZADD_DATE, and ZCHG_USER with ZCHG_DATE; the class fills none of
        /// the four itself.
        /// </summary>
        private string _ZADD_USER = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "ZADD_USER")]
        public string ZADD_USER
        {
            get { return _ZADD_USER; }
            set { _ZADD_USER = value; }
        }

        /// <summary>
        /// Same default as ZADD_DATE: DateTime.MinValue until assigned.
        /// </summary>
        private DateTime _ZCHG_DATE;
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "ZCHG_DATE")]
        public DateTime ZCHG_DATE
        {
            get { return _ZCHG_DATE; }
            set { _ZCHG_DATE = value; }
        }

        private string _ZCHG_USER = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "ZCHG_USER")]
        public string ZCHG_USER
        {
            get { return _ZCHG_USER; }
            set { _ZCHG_USER = value; }
        }

        /// <summary>
        /// ZSECURITY_CODE1 to ZSECURITY_CODE6 are six separate properties of identical shape. Code
        /// that picks one by number has to build the name: for example, "ZSECURITY_CODE" + 3 gives
        /// ZSECURITY_CODE3, which is both the property name and the column name here.
        /// </summary>
        private string _ZSECURITY_CODE1 = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "ZSECURITY_CODE1")]
        public string ZSECURITY_CODE1
        {
            get { return _ZSECURITY_CODE1; }
            set { _ZSECURITY_CODE1 = value; }
        }

        private string _ZSECURITY_CODE2 = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "ZSECURITY_CODE2")]
        public string ZSECURITY_CODE2
        {
            get { return _ZSECURITY_CODE2; }
            set { _ZSECURITY_CODE2 = value; }
        }

        private string _ZSECURITY_CODE3 = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "ZSECURITY_CODE3")]
        public string ZSECURITY_CODE3
        {
            get { return _ZSECURITY_CODE3; }
            set { _ZSECURITY_CODE3 = value; }
        }

        private string _ZSECURITY_CODE4 = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "ZSECURITY_CODE4")]
        public string ZSECURITY_CODE4
        {
            get { return _ZSECURITY_CODE4; }
            set { _ZSECURITY_CODE4 = value; }
        }

        private string _ZSECURITY_CODE5 = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "ZSECURITY_CODE5")]
        public string ZSECURITY_CODE5
        {
            get { return _ZSECURITY_CODE5; }
            set { _ZSECURITY_CODE5 = value; }
        }

        private string _ZSECURITY_CODE6 = "";
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "ZSECURITY_CODE6")]
        public string ZSECURITY_CODE6
        {
            get { return _ZSECURITY_CODE6; }
            set { _ZSECURITY_CODE6 = value; }
        }

        /// <summary>
        /// The only int among the security columns; it starts at 0.
        /// </summary>
        private int _ZSECURITY_RIGHT = 0;
        [AttributeMapping(TableName = "MIRDTLM", ColumnName = "ZSECURITY_RIGHT")]
        public int ZSECURITY_RIGHT
        {
            get { return _ZSECURITY_RIGHT; }
            set { _ZSECURITY_RIGHT = value; }
        }
    }

    /// <summary>
    /// Five columns of MIRHDTM. TRANS_DATE is a DateTime here, while the date-like columns of
    /// MIRDTLMEntity are strings, so a value moved between the two needs formatting one way and
    /// parsing the other.
    /// </summary>
    public class MIRHDTMEntity : EntityObject
    {
        private string _MI_NO = "";
        [AttributeMapping(TableName = "MIRHDTM", ColumnName = "MI_NO")]
        public string MI_NO
        {
            get { return _MI_NO; }
            set { _MI_NO = value; }
        }

        private string _COMP_CODE = "";
        [AttributeMapping(TableName = "MIRHDTM", ColumnName = "COMP_CODE")]
        public string COMP_CODE
        {
            get { return _COMP_CODE; }
            set { _COMP_CODE = value; }
        }

        private string _TRANS_CODE = "";
        [AttributeMapping(TableName = "MIRHDTM", ColumnName = "TRANS_CODE")]
        public string TRANS_CODE
        {
            get { return _TRANS_CODE; }
            set { _TRANS_CODE = value; }
        }

        /// <summary>
        /// Defaults to DateTime.MinValue, like the audit dates of MIRDTLMEntity.
        /// </summary>
        private DateTime _TRANS_DATE;
        [AttributeMapping(TableName = "MIRHDTM", ColumnName = "TRANS_DATE")]
        public DateTime TRANS_DATE
        {
            get { return _TRANS_DATE; }
            set { _TRANS_DATE = value; }
        }

        private string _WH_CODE = "";
        [AttributeMapping(TableName = "MIRHDTM", ColumnName = "WH_CODE")]
        public string WH_CODE
        {
            get { return _WH_CODE; }
            set { _WH_CODE = value; }
        }
    }

    /// <summary>
    /// Three string columns of WORDTLM. WO_DT is text too, and ITEM_NO has the same column name as
    /// in MIRDTLM and PARTBLM.
    /// </summary>
    public class WORDTLMEntity : EntityObject
    {
        private string _WO_DT = "";
        [AttributeMapping(TableName = "WORDTLM", ColumnName = "WO_DT")]
        public string WO_DT
        {
            get { return _WO_DT; }
            set { _WO_DT = value; }
        }

        private string _WO_NO = "";
        [AttributeMapping(TableName = "WORDTLM", ColumnName = "WO_NO")]
        public string WO_NO
        {
            get { return _WO_NO; }
            set { _WO_NO = value; }
        }

        private string _ITEM_NO = "";
        [AttributeMapping(TableName = "WORDTLM", ColumnName = "ITEM_NO")]
        public string ITEM_NO
        {
            get { return _ITEM_NO; }
            set { _ITEM_NO = value; }
        }
    }

    /// <summary>
    /// Four string columns of PARTBLM, all starting as "": ITEM_NO, ITEM_NAME01, ITEM_NAME02 and
    /// UOM_CODE.
    /// </summary>
    public class PARTBLMEntity : EntityObject
    {
        private string _ITEM_NO = "";
        [AttributeMapping(TableName = "PARTBLM", ColumnName = "ITEM_NO")]
        public string ITEM_NO
        {
            get { return _ITEM_NO; }
            set { _ITEM_NO = value; }
        }

        private string _ITEM_NAME01 = "";
        [AttributeMapping(TableName = "PARTBLM", ColumnName = "ITEM_NAME01")]
        public string ITEM_NAME01
        {
            get { return _ITEM_NAME01; }
            set { _ITEM_NAME01 = value; }
        }

        private string _ITEM_NAME02 = "";
        [AttributeMapping(TableName = "PARTBLM", ColumnName = "ITEM_NAME02")]
        public string ITEM_NAME02
        {
            get { return _ITEM_NAME02; }
            set { _ITEM_NAME02 = value; }
        }

        private string _UOM_CODE = "";
        [AttributeMapping(TableName = "PARTBLM", ColumnName = "UOM_CODE")]
        public string UOM_CODE
        {
            get { return _UOM_CODE; }
            set { _UOM_CODE = value; }
        }
    }

    /// <summary>
    /// Two string columns of WHLOCTM; WH_CODE has the same column name as the one in MIRHDTM.
    /// </summary>
    public class WHLOCTMEntity : EntityObject
    {
        private string _WH_CODE = "";
        [AttributeMapping(TableName = "WHLOCTM", ColumnName = "WH_CODE")]
        public string WH_CODE
        {
            get { return _WH_CODE; }
            set { _WH_CODE = value; }
        }

        private string _LOC_CODE = "";
        [AttributeMapping(TableName = "WHLOCTM", ColumnName = "LOC_CODE")]
        public string LOC_CODE
        {
            get { return _LOC_CODE; }
            set { _LOC_CODE = value; }
        }
    }

    /// <summary>
    /// A single string column, COLOR_CODE; a new instance holds "".
    /// </summary>
    public class COLORTMEntity : EntityObject
    {
        private string _COLOR_CODE = "";
        [AttributeMapping(TableName = "COLORTM", ColumnName = "COLOR_CODE")]
        public string COLOR_CODE
        {
            get { return _COLOR_CODE; }
            set { _COLOR_CODE = value; }
        }
    }

    /// <summary>
    /// Like COLORTMEntity, this holds one string column, SIZE_CODE, of table SIZECDM.
    /// </summary>
    public class SIZECDMEntity : EntityObject
    {
        private string _SIZE_CODE = "";
        [AttributeMapping(TableName = "SIZECDM", ColumnName = "SIZE_CODE")]
        public string SIZE_CODE
        {
            get { return _SIZE_CODE; }
            set { _SIZE_CODE = value; }
        }
    }
}
