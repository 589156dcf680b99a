/*
 * Builds and renders one data-entry web screen for UID02812B. OnInit assembles a window that holds
 * a form of fixed fields, user-defined fields read through ZZCDF, optional security and audit
 * captions, a quick-lookup option list, and a paged grid bound to query QID02812B. setValue copies
 * the posted field text into the UID02812BE entity, and getValue copies the entity back into the
 * fields, also publishing MI_DT to the shared WebPanels. Render builds the toolbar, narrows the
 * grid to the MI_NO held under panel UID02812A plus any lookup text, and writes the window out.
 * OnInit must run first, because it creates the StreamContext every helper shares, replaces the
 * panels object and creates the form; Render uses the view and stage codes read there.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml.Serialization;

using Ixlelin.Framework;
using Ixlelin.Entity;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Business;
using Dot.StreamObject;

using Ixlelin.UserPanel;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Each instance keeps its own controls, entity and status data, and none of its fields are
	/// static. An instance is configured by OnInit and then driven through setValue, getValue and
	/// Render.
	/// </summary>
	public class UID02812BV
	{
		/// <summary>
		/// Source name passed to the ZZTrace calls in this class.
		/// </summary>
		private const string ZFILE_NAME = "UID02812BV";
		/// <summary>
		/// Edition code handed to the grid panel as ZZMUKI_EDITION in OnInit.
		/// </summary>
		private const string IXLELIN_EDITION = "MIN";
		/// <summary>
		/// Created in OnInit and null until then, so no control can be added to the form before
		/// OnInit runs.
		/// </summary>
		private XForm oXForm = null;
		/// <summary>
		/// Database context built from DbName in OnInit. It is shared by every helper that takes a
		/// Trans: converter, permission check, tabs, lookup, options, dependencies, toolbars,
		/// window and grid. It is null until OnInit runs.
		/// </summary>
		private StreamContext Trans = null;
		/// <summary>
		/// OnInit replaces this with the panels that dbTab creates, so anything written here before
		/// OnInit is lost with the old instance. getValue and Render read and write keys such as
		/// UID02812B/XMI_DT on it.
		/// </summary>
		private WebPanels objWebPanels = new WebPanels();
		private XEventArgs objXEventArgs = new XEventArgs();
		/// <summary>
		/// Decides whether the logged-on user gets the security and audit captions on the form; it
		/// receives Trans in OnInit.
		/// </summary>
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();

		/// <summary>
		/// Request status values. OnInit loads them from the HttpContext and reads the event and
		/// view keys; Render writes the view codes back and hands the object to the window.
		/// </summary>
		private XStatus _STATUS_DATA = new XStatus();
		/// <summary>
		/// Quick-lookup search text, exposed as ZZLookup. It is one of the two values Render needs
		/// before it filters the grid.
		/// </summary>
		private WebLookup _WebLookup = new WebLookup();
		/// <summary>
		/// Column chooser for the quick lookup, filled with captioned TABLE.COLUMN keys in OnInit.
		/// Its Text, exposed as ZZWebOption, decides which columns Render searches.
		/// </summary>
		private WebOption _WebOption = new WebOption();
		/// <summary>
		/// Window that receives the panels, lookup, form, grid and toolbar and does the final
		/// rendering.
		/// </summary>
		private Window oWindow = new Window();
		/// <summary>
		/// Render replaces this with the buttons that dbToolbar produces.
		/// </summary>
		private WebBTNS objWebBTNS = new WebBTNS();
		/// <summary>
		/// Paged grid bound to query QID02812B; it is set up in OnInit, then filtered and processed
		/// in Render.
		/// </summary>
		private WebCellsPanel _WebCellsPanel = new WebCellsPanel();
		/// <summary>
		/// Read-only captions for security codes and audit data. getValue always fills them, but
		/// OnInit places them on the form only when AccessRight allows it.
		/// </summary>
		private WebCaption objMIRDTLM_USECURITY_CODE1 = new WebCaption();
		private WebCaption objMIRDTLM_USECURITY_CODE2 = new WebCaption();
		private WebCaption objMIRDTLM_USECURITY_CODE3 = new WebCaption();
		private WebCaption objMIRDTLM_USECURITY_CODE4 = new WebCaption();
		private WebCaption objMIRDTLM_USECURITY_CODE5 = new WebCaption();
		private WebCaption objMIRDTLM_USECURITY_CODE6 = new WebCaption();
		private WebCaption objMIRDTLM_UZADD_DATE = new WebCaption();
		private WebCaption objMIRDTLM_UZADD_USER = new WebCaption();
		private WebCaption objMIRDTLM_UZCHG_DATE = new WebCaption();
		private WebCaption objMIRDTLM_UZCHG_USER = new WebCaption();
		private WebCaption objMIRDTLM_USECURITY_RIGHT = new WebCaption();
		private WebCaption objMIRDTLM_USTAGE_CODE = new WebCaption();
		/// <summary>
		/// Hidden field added with Index 102002, which lies between MI_NO at 102000 and MI_DT at
		/// 103000.
		/// </summary>
		private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
		/// <summary>
		/// Caption showing the screen code itself; OnInit sets its Text to UID_CODE.
		/// </summary>
		private WebCaption objMIRDTLM_XUID_CODE = new WebCaption();
		/// <summary>
		/// Controls built from the ZZCDF rows in OnInit, kept in the order the rows arrive.
		/// </summary>
		private List<AComponent> _ZZCDFControls = new List<AComponent>();

		/// <summary>
		/// Public list that Render hands to the window, so callers can add entries to it before
		/// calling Render.
		/// </summary>
		public List<LogisticException> Exceptions = new List<LogisticException>();
		private string _ATVT_CODE = "";
		/// <summary>
		/// Screen code used as the key for captions, tabs, options, dependencies, permissions and
		/// the window. OnInit assigns it again with the same value.
		/// </summary>
		private string UID_CODE = "UID02812B";
		/// <summary>
		/// Filled from ZZGeneral.DbName in OnInit, which overwrites any earlier value set through
		/// DbName.
		/// </summary>
		private	string _DbName = "";

		private string _DATA_STATUS_CODE = "NONE";
    
    /// <summary>
    /// Taken from the status data in OnInit; when that is empty, the live block's LOGON_LANG is
    /// used. The result is then passed to the window.
    /// </summary>
    private string _LOGON_LANG = "";
    /// <summary>
    /// Key of the live session block. OnInit reads LOGON_ID and LOGON_LANG from it and gives it to
    /// the converter and the window.
    /// </summary>
    private string _ZZLiveBlock = "";
    private string _ZZEventOpts = "";
    /// <summary>
    /// View status and stage codes loaded in OnInit and pushed by Render into the status data,
    /// window, grid and print buttons, so a value set between OnInit and Render is the one used.
    /// </summary>
    private string _ZZVIEW_STATUS_CODE = "";
    private string _ZZVIEW_STAGEU_CODE = "";
    private string _ZZEventStatus = "";
    private string _ZZEventStage = "";
    private string _ZZEventArgs = "";

    /// <summary>
    /// Logon id read from the live block in OnInit; the security-caption permission check uses it.
    /// </summary>
    private string _ZZLOGON_ID = "";
		/// <summary>
		/// Converts between control text and entity types. OnInit gives it the live block and Trans
		/// before setValue or getValue use it.
		/// </summary>
		private XConvert _Convert = new XConvert();
		/// <summary>
		/// Caption source. OnInit replaces it, sets its DbName and calls LoadCaption ahead of every
		/// Caption lookup.
		/// </summary>
		private ZZCaptions _Captions = new ZZCaptions();

		#region my macro

		/// <summary>
		/// Entity that setValue fills from the controls and getValue reads back. The Entity
		/// property can swap it, and Render reads its DATA_STATUS_CODE and PK_DATA.
		/// </summary>
		private UID02812BE _UID02812BEntity = new UID02812BE();

		/// <summary>
		/// Fixed form controls; in OnInit each WebBrowser here is attached to the text box of the
		/// same name through that box's Browser property.
		/// </summary>
		private WebTextBox objMIRDTLM_MI_NO = new WebTextBox();
		private WebBrowser objMIRDTLM_MI_NOBrw = new WebBrowser();
		private WebTextBox objMIRDTLM_MI_DT = new WebTextBox();
		private WebTextBox objVARIABLE_COMP_CODE = new WebTextBox();
		private WebDigitBox objMIRDTLM_SERIAL_NO = new WebDigitBox();
		private WebTextBox objVARIABLE_TRANS_CODE = new WebTextBox();
		private WebTextBox objVARIABLE_WH_CODE = new WebTextBox();
		private WebDateBox objVARIABLE_TRANS_DATE = new WebDateBox();
		private WebTextBox objMIRDTLM_TRANS_WO_DT = new WebTextBox();
		private WebBrowser objMIRDTLM_TRANS_WO_DTBrw = new WebBrowser();
		private WebTextBox objMIRDTLM_TRANS_WO_NO = new WebTextBox();
		private WebTextBox objMIRDTLM_ITEM_NO = new WebTextBox();
		private WebBrowser objMIRDTLM_ITEM_NOBrw = new WebBrowser();
		private WebTextBox objVARIABLE_ITEM_NAME01 = new WebTextBox();
		private WebTextBox objVARIABLE_UOM_CODE = new WebTextBox();
		private WebTextBox objVARIABLE_ITEM_NAME02 = new WebTextBox();
		private WebTextBox objMIRDTLM_TRANS_UDFX1 = new WebTextBox();
		private WebBrowser objMIRDTLM_TRANS_UDFX1Brw = new WebBrowser();
		private WebTextBox objMIRDTLM_TRANS_UDFX3 = new WebTextBox();
		private WebBrowser objMIRDTLM_TRANS_UDFX3Brw = new WebBrowser();
		private WebTextBox objMIRDTLM_TRANS_UDFX4 = new WebTextBox();
		private WebBrowser objMIRDTLM_TRANS_UDFX4Brw = new WebBrowser();
		private WebFloatBox objMIRDTLM_TRANS_QTY = new WebFloatBox();
		private WebTextBox objMIRDTLM_REFX_NO = new WebTextBox();
		private WebMemoBox objMIRDTLM_TRANS_RMK = new WebMemoBox();
		#endregion
		
		/// <summary>
		/// Does no work; all setup happens in OnInit.
		/// </summary>
		public UID02812BV()
		{
		}

		/// <summary>
		/// Copies each form control's text into the entity through _Convert. SERIAL_NO becomes an
		/// int, TRANS_DATE a DateTime, TRANS_QTY a decimal, and the rest strings. The security and
		/// audit captions are not copied back.
		/// </summary>
		public void setValue()
		{
			_UID02812BEntity.MI_NO = _Convert.ToString(objMIRDTLM_MI_NO.Text);
			_UID02812BEntity.MI_DT = _Convert.ToString(objMIRDTLM_MI_DT.Text);
			// When the status data has no IsPostBack value, a non-empty lnk_MIRDTLM_MI_DT request
			// parameter replaces the MI_DT just read from the hidden box. If that parameter is
			// empty, or the request has IsPostBack set, the box text stays.
			if (_STATUS_DATA["IsPostBack"] == "")
			{
				if (ZZGeneral.XRequest("lnk_MIRDTLM_MI_DT") != "")
				{
					_UID02812BEntity.MI_DT = ZZGeneral.XRequest("lnk_MIRDTLM_MI_DT");
				}
			}
			_UID02812BEntity.COMP_CODE = _Convert.ToString(objVARIABLE_COMP_CODE.Text);
			_UID02812BEntity.SERIAL_NO = _Convert.ToInt(objMIRDTLM_SERIAL_NO.Text);
			_UID02812BEntity.TRANS_CODE = _Convert.ToString(objVARIABLE_TRANS_CODE.Text);
			_UID02812BEntity.WH_CODE = _Convert.ToString(objVARIABLE_WH_CODE.Text);
			_UID02812BEntity.TRANS_DATE = _Convert.ToDateTime(objVARIABLE_TRANS_DATE.Text);
			_UID02812BEntity.TRANS_WO_DT = _Convert.ToString(objMIRDTLM_TRANS_WO_DT.Text);
			_UID02812BEntity.TRANS_WO_NO = _Convert.ToString(objMIRDTLM_TRANS_WO_NO.Text);
			_UID02812BEntity.ITEM_NO = _Convert.ToString(objMIRDTLM_ITEM_NO.Text);
			_UID02812BEntity.ITEM_NAME01 = _Convert.ToString(objVARIABLE_ITEM_NAME01.Text);
			_UID02812BEntity.UOM_CODE = _Convert.ToString(objVARIABLE_UOM_CODE.Text);
			_UID02812BEntity.ITEM_NAME02 = _Convert.ToString(objVARIABLE_ITEM_NAME02.Text);
			_UID02812BEntity.TRANS_UDFX1 = _Convert.ToString(objMIRDTLM_TRANS_UDFX1.Text);
			_UID02812BEntity.TRANS_UDFX3 = _Convert.ToString(objMIRDTLM_TRANS_UDFX3.Text);
			_UID02812BEntity.TRANS_UDFX4 = _Convert.ToString(objMIRDTLM_TRANS_UDFX4.Text);
			_UID02812BEntity.TRANS_QTY = _Convert.ToDecimal(objMIRDTLM_TRANS_QTY.Text);
			_UID02812BEntity.REFX_NO = _Convert.ToString(objMIRDTLM_REFX_NO.Text);
			_UID02812BEntity.TRANS_RMK = _Convert.ToString(objMIRDTLM_TRANS_RMK.Text);
		}

		/// <summary>
		/// Reverse of setValue: writes each entity value into its control as text and also fills
		/// the read-only security and audit captions.
		/// </summary>
		public void getValue()
		{
			// Publishes MI_DT to the shared panels under UID02812B/XMI_DT. If this runs before
			// OnInit, the value goes to the panels instance that OnInit later replaces.
			objWebPanels["UID02812B", "XMI_DT"] = _Convert.ToString(_UID02812BEntity.MI_DT);
			objMIRDTLM_MI_NO.Text = _Convert.ToString(_UID02812BEntity.MI_NO);
			objMIRDTLM_MI_DT.Text = _Convert.ToString(_UID02812BEntity.MI_DT);

			objVARIABLE_COMP_CODE.Text = _Convert.ToString(_UID02812BEntity.COMP_CODE);
			objMIRDTLM_SERIAL_NO.Text = _Convert.ToString(_UID02812BEntity.SERIAL_NO);
			objVARIABLE_TRANS_CODE.Text = _Convert.ToString(_UID02812BEntity.TRANS_CODE);
			objVARIABLE_WH_CODE.Text = _Convert.ToString(_UID02812BEntity.WH_CODE);
			objVARIABLE_TRANS_DATE.Text = _Convert.ToString(_UID02812BEntity.TRANS_DATE);
			objMIRDTLM_TRANS_WO_DT.Text = _Convert.ToString(_UID02812BEntity.TRANS_WO_DT);
			objMIRDTLM_TRANS_WO_NO.Text = _Convert.ToString(_UID02812BEntity.TRANS_WO_NO);
			objMIRDTLM_ITEM_NO.Text = _Convert.ToString(_UID02812BEntity.ITEM_NO);
			objVARIABLE_ITEM_NAME01.Text = _Convert.ToString(_UID02812BEntity.ITEM_NAME01);
			objVARIABLE_UOM_CODE.Text = _Convert.ToString(_UID02812BEntity.UOM_CODE);
			objVARIABLE_ITEM_NAME02.Text = _Convert.ToString(_UID02812BEntity.ITEM_NAME02);
			objMIRDTLM_TRANS_UDFX1.Text = _Convert.ToString(_UID02812BEntity.TRANS_UDFX1);
			objMIRDTLM_TRANS_UDFX3.Text = _Convert.ToString(_UID02812BEntity.TRANS_UDFX3);
			objMIRDTLM_TRANS_UDFX4.Text = _Convert.ToString(_UID02812BEntity.TRANS_UDFX4);
			objMIRDTLM_TRANS_QTY.Text = _Convert.ToString(_UID02812BEntity.TRANS_QTY);
			objMIRDTLM_REFX_NO.Text = _Convert.ToString(_UID02812BEntity.REFX_NO);
			objMIRDTLM_TRANS_RMK.Text = _Convert.ToString(_UID02812BEntity.TRANS_RMK);
			// These captions get their text here even when OnInit did not add them to the form.
			objMIRDTLM_USECURITY_CODE1.Text = _UID02812BEntity.USECURITY_CODE1;
			objMIRDTLM_USECURITY_CODE2.Text = _UID02812BEntity.USECURITY_CODE2;
			objMIRDTLM_USECURITY_CODE3.Text = _UID02812BEntity.USECURITY_CODE3;
			objMIRDTLM_USECURITY_CODE4.Text = _UID02812BEntity.USECURITY_CODE4;
			objMIRDTLM_USECURITY_CODE5.Text = _UID02812BEntity.USECURITY_CODE5;
			objMIRDTLM_USECURITY_CODE6.Text = _UID02812BEntity.USECURITY_CODE6;
			objMIRDTLM_USECURITY_RIGHT.Text = _UID02812BEntity.USECURITY_RIGHT.ToString();
			objMIRDTLM_UZADD_DATE.Text = _UID02812BEntity.UZADD_DATE;
			objMIRDTLM_UZADD_USER.Text = _UID02812BEntity.UZADD_USER;
			objMIRDTLM_UZCHG_DATE.Text = _UID02812BEntity.UZCHG_DATE;
			objMIRDTLM_UZCHG_USER.Text = _UID02812BEntity.UZCHG_USER;
	
		}

		/// <summary>
		/// Assembles the screen in a fixed order: status and session values, the shared
		/// StreamContext, panels, captions, quick-lookup options, fixed fields, user-defined
		/// fields, permission-gated captions, dependencies, the grid, and last the window's own
		/// OnInit.
		/// </summary>
		public void OnInit(HttpContext objHttpContext)
		{
      UID_CODE = "UID02812B";
      
      // DbName must be known before the StreamContext, captions, lookup, form and grid below are
      // created, since each of them receives it.
      DbName = ZZGeneral.DbName();
			_STATUS_DATA.OnInit(objHttpContext);
			// The screen and query codes are written after the status data is loaded, so they
			// replace any values the request carried for those keys.
			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
      _STATUS_DATA["ZZUSQL_CODE"] = "QID02812B";

   		// These assignments overwrite the matching properties, so values set on them before OnInit
   		// do not survive it.
   		ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
      ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
        LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
        ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
      ZZEventStage = _STATUS_DATA["ZZEventStage"];
      ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
        ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
      ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];

			// Created only once DbName is known; every helper below shares this single instance.
			Trans = new StreamContext(DbName);
      
			ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);
        XLiveManagement _Live = XLiveManagement.getInstance();
        _Live.DbName = DbName;
			// Session values come from the live block named by ZZLiveBlock, which was just read
			// from the status data.
			ZZLOGON_ID = _Live[ZZLiveBlock].getValue("LOGON_ID");

			// LOGON_LANG from the status data takes priority; the live block supplies it only when
			// that value is empty.
			if (LOGON_LANG == "")
			{
				LOGON_LANG = _Live[ZZLiveBlock].getValue("LOGON_LANG");
			}

			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;

			_Captions = new ZZCaptions();
			_Captions.DbName = DbName;
			_DocsPermission.Trans = Trans;

			// dbTab builds this screen's panels. The result replaces objWebPanels, dropping the
			// instance created with the object.
			dbTab oTab = new dbTab();
			oTab.UID_CODE = UID_CODE;
			oTab.Trans = Trans;
			oTab.Create();

			objWebPanels = oTab.Panels;
			oWindow.AddPanels(objWebPanels);

			oWindow.Trans = Trans;

			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG;

			ZZSetting objZZSetting = new ZZSetting();
			objZZSetting.Trans = Trans;
			// Runs ahead of every Caption call below.
			_Captions.LoadCaption();

			_WebOption.Name = "Txt_Quick_Field";
			_WebOption.STATUS_CODE = "VIEW";
			_WebOption.VIEW_STATUS_CODE = "VIEW";
			// When the ZZLOOKUP_ANY_COLUMN setting is on (read with "YES" as second argument), an
			// any-column entry is added first, and the option's STATUS_CODE and VIEW_STAGEU_CODE
			// become HIDDEN. Otherwise the option stays VIEW and offers only the ten single-column
			// entries below.
			bool bAnyColumn = objZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
			if (bAnyColumn)
			{
				_WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
				_WebOption.STATUS_CODE = "HIDDEN";
				_WebOption.VIEW_STAGEU_CODE = "HIDDEN";

      }
			// Each key is a TABLE.COLUMN name. Render passes the chosen key, or a ';'-joined list
			// of them, into the grid's where clause, so the key string added here is used there as
			// a column name.
			_WebOption.Add("MIRDTLM.MI_NO", _Captions.Caption(UID_CODE, "lbl_MI_NO"));
			_WebOption.Add("MIRDTLM.MI_DT", _Captions.Caption(UID_CODE, "lbl_MI_DT"));
			_WebOption.Add("MIRDTLM.TRANS_WO_DT", _Captions.Caption(UID_CODE, "lbl_TRANS_WO_DT"));
			_WebOption.Add("MIRDTLM.TRANS_WO_NO", _Captions.Caption(UID_CODE, "lbl_TRANS_WO_NO"));
			_WebOption.Add("MIRDTLM.ITEM_NO", _Captions.Caption(UID_CODE, "lbl_ITEM_NO"));
			_WebOption.Add("MIRDTLM.TRANS_UDFX1", _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX1"));
			_WebOption.Add("MIRDTLM.TRANS_UDFX3", _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX3"));
			_WebOption.Add("MIRDTLM.TRANS_UDFX4", _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX4"));
			_WebOption.Add("MIRDTLM.REFX_NO", _Captions.Caption(UID_CODE, "lbl_REFX_NO"));
			_WebOption.Add("MIRDTLM.TRANS_RMK", _Captions.Caption(UID_CODE, "lbl_TRANS_RMK"));
			
			// The quick lookup uses query QDD02812B and takes its column choices from _WebOption.
			_WebLookup.UGET_CODE = "QDD02812B";
			_WebLookup.Trans = Trans;
			_WebLookup.DbName = DbName;
			_WebLookup.XWebOption = _WebOption;
			oWindow.AddLookUp(_WebLookup);

			XOption oXOption = new XOption();
			oXOption.UID_CODE = UID_CODE;
			oXOption.Trans = Trans;

			XDepend oXDepend = new XDepend();
			oXDepend.UID_CODE = UID_CODE;
			oXDepend.Trans = Trans;

			// ZZCDF is prepared here, but it is processed only after the fixed fields have been
			// added.
			ZZCDF oZZCDF = new ZZCDF();
			oZZCDF.UID_CODE = UID_CODE;
			oZZCDF.Trans = Trans;

			// Every field control below is added to this form, which is handed to the window near
			// the end of OnInit.
			oXForm = new XForm();
			oXForm.UID_CODE = UID_CODE;
			oXForm.DbName = DbName;


			// Each fixed field repeats the same setup: name, length, status, compulsory flag,
			// caption, spans, line and cell flags, and an Index rising by 1000 from 102000.
			objMIRDTLM_MI_NO.Name = "Txt_MIRDTLM_MI_NO";
			objMIRDTLM_MI_NO.OnBlurEvents = "";
			objMIRDTLM_MI_NO.Length = 12;
			objMIRDTLM_MI_NO.Height = 0;
			objMIRDTLM_MI_NO.Decimal_Point = 0;
			objMIRDTLM_MI_NO.STATUS_CODE = "";
			objMIRDTLM_MI_NO.Compulsory = false;
			objMIRDTLM_MI_NO.Caption = _Captions.Caption(UID_CODE, "lbl_MI_NO");
			objMIRDTLM_MI_NO.COLSPAN = 1;
			objMIRDTLM_MI_NO.ROWSPAN = 1;
			objMIRDTLM_MI_NO.Index = 102000;
			objMIRDTLM_MI_NO.NEW_LINE = true;
			objMIRDTLM_MI_NO.NEW_CELL = true;
			objMIRDTLM_MI_NO.LINE_REVEAL = false;
			oXForm.AddObject(objMIRDTLM_MI_NO);
			// MI_NO is paired with browser UGET0028A on MIRHDTM.MI_NO. Only the later OnBlurEvents
			// assignment takes effect, so leaving the box runs RefreshData in VIEW mode.
			objMIRDTLM_MI_NO.Browser = objMIRDTLM_MI_NOBrw;
			objMIRDTLM_MI_NOBrw.UGET_CODE = "UGET0028A";
			objMIRDTLM_MI_NOBrw.Data_Viewer = "";
			objMIRDTLM_MI_NOBrw.ACTIVE_FIELD = "MIRHDTM.MI_NO";
			objMIRDTLM_MI_NO.OnBlurEvents = "RefreshData('UGET0028A','XREF','Txt_MIRDTLM_MI_NO');";

			objMIRDTLM_MI_NO.OnBlurEvents = "RefreshData('UGET0028A','VIEW','Txt_MIRDTLM_MI_NO');";

			objMIRDTLM_MI_NO.UGET_CODE = "UGET0028A";

			objMIRDTLM_MI_DT.Name = "Txt_MIRDTLM_MI_DT";
			objMIRDTLM_MI_DT.OnBlurEvents = "";
			objMIRDTLM_MI_DT.Length = 16;
			objMIRDTLM_MI_DT.Height = 0;
			objMIRDTLM_MI_DT.Decimal_Point = 0;
			// MI_DT is HIDDEN. Its value reaches the entity through this box, or on a first
			// request through the lnk_MIRDTLM_MI_DT parameter read in setValue.
			objMIRDTLM_MI_DT.STATUS_CODE = "HIDDEN";
			objMIRDTLM_MI_DT.Compulsory = false;
			objMIRDTLM_MI_DT.Caption = _Captions.Caption(UID_CODE, "lbl_MI_DT");
			objMIRDTLM_MI_DT.COLSPAN = 1;
			objMIRDTLM_MI_DT.ROWSPAN = 1;
			objMIRDTLM_MI_DT.Index = 103000;
			objMIRDTLM_MI_DT.NEW_LINE = false;
			objMIRDTLM_MI_DT.NEW_CELL = true;
			objMIRDTLM_MI_DT.LINE_REVEAL = false;
			oXForm.AddObject(objMIRDTLM_MI_DT);
			objVARIABLE_COMP_CODE.Name = "Txt_VARIABLE_COMP_CODE";
			objVARIABLE_COMP_CODE.OnBlurEvents = "";
			objVARIABLE_COMP_CODE.Length = 8;
			objVARIABLE_COMP_CODE.Height = 0;
			objVARIABLE_COMP_CODE.Decimal_Point = 0;
			objVARIABLE_COMP_CODE.STATUS_CODE = "";
			objVARIABLE_COMP_CODE.Compulsory = false;
			objVARIABLE_COMP_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_COMP_CODE");
			objVARIABLE_COMP_CODE.COLSPAN = 1;
			objVARIABLE_COMP_CODE.ROWSPAN = 1;
			objVARIABLE_COMP_CODE.Index = 104000;
			objVARIABLE_COMP_CODE.NEW_LINE = false;
			objVARIABLE_COMP_CODE.NEW_CELL = true;
			objVARIABLE_COMP_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_COMP_CODE);
			objMIRDTLM_SERIAL_NO.Name = "Txt_MIRDTLM_SERIAL_NO";
			objMIRDTLM_SERIAL_NO.OnBlurEvents = "";
			objMIRDTLM_SERIAL_NO.Length = 5;
			objMIRDTLM_SERIAL_NO.Height = 0;
			objMIRDTLM_SERIAL_NO.Decimal_Point = 0;
			objMIRDTLM_SERIAL_NO.STATUS_CODE = "";
			objMIRDTLM_SERIAL_NO.Compulsory = false;
			objMIRDTLM_SERIAL_NO.Caption = _Captions.Caption(UID_CODE, "lbl_SERIAL_NO");
			objMIRDTLM_SERIAL_NO.COLSPAN = 1;
			objMIRDTLM_SERIAL_NO.ROWSPAN = 1;
			objMIRDTLM_SERIAL_NO.Index = 105000;
			objMIRDTLM_SERIAL_NO.NEW_LINE = false;
			objMIRDTLM_SERIAL_NO.NEW_CELL = true;
			objMIRDTLM_SERIAL_NO.LINE_REVEAL = false;
			oXForm.AddObject(objMIRDTLM_SERIAL_NO);
			objVARIABLE_TRANS_CODE.Name = "Txt_VARIABLE_TRANS_CODE";
			objVARIABLE_TRANS_CODE.OnBlurEvents = "";
			objVARIABLE_TRANS_CODE.Length = 10;
			objVARIABLE_TRANS_CODE.Height = 0;
			objVARIABLE_TRANS_CODE.Decimal_Point = 0;
			objVARIABLE_TRANS_CODE.STATUS_CODE = "";
			objVARIABLE_TRANS_CODE.Compulsory = false;
			objVARIABLE_TRANS_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_CODE");
			objVARIABLE_TRANS_CODE.COLSPAN = 1;
			objVARIABLE_TRANS_CODE.ROWSPAN = 1;
			objVARIABLE_TRANS_CODE.Index = 106000;
			objVARIABLE_TRANS_CODE.NEW_LINE = true;
			objVARIABLE_TRANS_CODE.NEW_CELL = true;
			objVARIABLE_TRANS_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_TRANS_CODE);
			objVARIABLE_WH_CODE.Name = "Txt_VARIABLE_WH_CODE";
			objVARIABLE_WH_CODE.OnBlurEvents = "";
			objVARIABLE_WH_CODE.Length = 10;
			objVARIABLE_WH_CODE.Height = 0;
			objVARIABLE_WH_CODE.Decimal_Point = 0;
			objVARIABLE_WH_CODE.STATUS_CODE = "";
			objVARIABLE_WH_CODE.Compulsory = false;
			objVARIABLE_WH_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_WH_CODE");
			objVARIABLE_WH_CODE.COLSPAN = 1;
			objVARIABLE_WH_CODE.ROWSPAN = 1;
			objVARIABLE_WH_CODE.Index = 107000;
			objVARIABLE_WH_CODE.NEW_LINE = false;
			objVARIABLE_WH_CODE.NEW_CELL = true;
			objVARIABLE_WH_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_WH_CODE);
			objVARIABLE_TRANS_DATE.Name = "Txt_VARIABLE_TRANS_DATE";
			objVARIABLE_TRANS_DATE.OnBlurEvents = "";
			objVARIABLE_TRANS_DATE.Length = 10;
			objVARIABLE_TRANS_DATE.Height = 0;
			objVARIABLE_TRANS_DATE.Decimal_Point = 0;
			objVARIABLE_TRANS_DATE.STATUS_CODE = "";
			objVARIABLE_TRANS_DATE.Compulsory = false;
			objVARIABLE_TRANS_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_DATE");
			objVARIABLE_TRANS_DATE.COLSPAN = 1;
			objVARIABLE_TRANS_DATE.ROWSPAN = 1;
			objVARIABLE_TRANS_DATE.Index = 108000;
			objVARIABLE_TRANS_DATE.NEW_LINE = false;
			objVARIABLE_TRANS_DATE.NEW_CELL = true;
			objVARIABLE_TRANS_DATE.LINE_REVEAL = false;
			// The date box also gets a title from the lbl_Date_Column_Title caption, which is
			// looked up without the screen code.
			objVARIABLE_TRANS_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
			oXForm.AddObject(objVARIABLE_TRANS_DATE);
			objMIRDTLM_TRANS_WO_DT.Name = "Txt_MIRDTLM_TRANS_WO_DT";
			objMIRDTLM_TRANS_WO_DT.OnBlurEvents = "";
			objMIRDTLM_TRANS_WO_DT.Length = 14;
			objMIRDTLM_TRANS_WO_DT.Height = 0;
			objMIRDTLM_TRANS_WO_DT.Decimal_Point = 0;
			// TRANS_WO_DT and TRANS_QTY are the only compulsory fixed fields. The ADDNEW,UPDATE
			// status is set on them and on UDFX1, UDFX3, UDFX4, REFX_NO and TRANS_RMK.
			objMIRDTLM_TRANS_WO_DT.STATUS_CODE = "ADDNEW,UPDATE";
			objMIRDTLM_TRANS_WO_DT.Compulsory = true;
			objMIRDTLM_TRANS_WO_DT.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_WO_DT");
			objMIRDTLM_TRANS_WO_DT.COLSPAN = 1;
			objMIRDTLM_TRANS_WO_DT.ROWSPAN = 1;
			objMIRDTLM_TRANS_WO_DT.Index = 109000;
			objMIRDTLM_TRANS_WO_DT.NEW_LINE = true;
			objMIRDTLM_TRANS_WO_DT.NEW_CELL = true;
			objMIRDTLM_TRANS_WO_DT.LINE_REVEAL = false;
			oXForm.AddObject(objMIRDTLM_TRANS_WO_DT);
			// Browser UGET0057A works on WORDTLM.WO_DT. As with MI_NO, the second blur script
			// replaces the XREF one.
			objMIRDTLM_TRANS_WO_DT.Browser = objMIRDTLM_TRANS_WO_DTBrw;
			objMIRDTLM_TRANS_WO_DTBrw.UGET_CODE = "UGET0057A";
			objMIRDTLM_TRANS_WO_DTBrw.Data_Viewer = "";
			objMIRDTLM_TRANS_WO_DTBrw.ACTIVE_FIELD = "WORDTLM.WO_DT";
			objMIRDTLM_TRANS_WO_DT.OnBlurEvents = "RefreshData('UGET0057A','XREF','Txt_MIRDTLM_TRANS_WO_DT');";

			objMIRDTLM_TRANS_WO_DT.OnBlurEvents = "RefreshData('UGET0057A','VIEW','Txt_MIRDTLM_TRANS_WO_DT');";

			objMIRDTLM_TRANS_WO_DT.UGET_CODE = "UGET0057A";

			objMIRDTLM_TRANS_WO_NO.Name = "Txt_MIRDTLM_TRANS_WO_NO";
			objMIRDTLM_TRANS_WO_NO.OnBlurEvents = "";
			objMIRDTLM_TRANS_WO_NO.Length = 8;
			objMIRDTLM_TRANS_WO_NO.Height = 0;
			objMIRDTLM_TRANS_WO_NO.Decimal_Point = 0;
			objMIRDTLM_TRANS_WO_NO.STATUS_CODE = "";
			objMIRDTLM_TRANS_WO_NO.Compulsory = false;
			objMIRDTLM_TRANS_WO_NO.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_WO_NO");
			objMIRDTLM_TRANS_WO_NO.COLSPAN = 1;
			objMIRDTLM_TRANS_WO_NO.ROWSPAN = 1;
			objMIRDTLM_TRANS_WO_NO.Index = 110000;
			objMIRDTLM_TRANS_WO_NO.NEW_LINE = false;
			objMIRDTLM_TRANS_WO_NO.NEW_CELL = true;
			objMIRDTLM_TRANS_WO_NO.LINE_REVEAL = false;
			oXForm.AddObject(objMIRDTLM_TRANS_WO_NO);
			objMIRDTLM_ITEM_NO.Name = "Txt_MIRDTLM_ITEM_NO";
			objMIRDTLM_ITEM_NO.OnBlurEvents = "";
			objMIRDTLM_ITEM_NO.Length = 18;
			objMIRDTLM_ITEM_NO.Height = 0;
			objMIRDTLM_ITEM_NO.Decimal_Point = 0;
			objMIRDTLM_ITEM_NO.STATUS_CODE = "";
			objMIRDTLM_ITEM_NO.Compulsory = false;
			objMIRDTLM_ITEM_NO.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NO");
			objMIRDTLM_ITEM_NO.COLSPAN = 1;
			objMIRDTLM_ITEM_NO.ROWSPAN = 1;
			objMIRDTLM_ITEM_NO.Index = 111000;
			objMIRDTLM_ITEM_NO.NEW_LINE = true;
			objMIRDTLM_ITEM_NO.NEW_CELL = true;
			objMIRDTLM_ITEM_NO.LINE_REVEAL = false;
			oXForm.AddObject(objMIRDTLM_ITEM_NO);
			// ITEM_NO is paired with browser UGET0029A on PARTBLM.ITEM_NO; its final blur script
			// is the VIEW refresh set two lines down.
			objMIRDTLM_ITEM_NO.Browser = objMIRDTLM_ITEM_NOBrw;
			objMIRDTLM_ITEM_NOBrw.UGET_CODE = "UGET0029A";
			objMIRDTLM_ITEM_NOBrw.Data_Viewer = "";
			objMIRDTLM_ITEM_NOBrw.ACTIVE_FIELD = "PARTBLM.ITEM_NO";
			objMIRDTLM_ITEM_NO.OnBlurEvents = "RefreshData('UGET0029A','XREF','Txt_MIRDTLM_ITEM_NO');";

			objMIRDTLM_ITEM_NO.OnBlurEvents = "RefreshData('UGET0030A','VIEW','Txt_MIRDTLM_ITEM_NO');";

			objMIRDTLM_ITEM_NO.UGET_CODE = "UGET0029A";

			objVARIABLE_ITEM_NAME01.Name = "Txt_VARIABLE_ITEM_NAME01";
			objVARIABLE_ITEM_NAME01.OnBlurEvents = "";
			objVARIABLE_ITEM_NAME01.Length = 40;
			objVARIABLE_ITEM_NAME01.Height = 0;
			objVARIABLE_ITEM_NAME01.Decimal_Point = 0;
			objVARIABLE_ITEM_NAME01.STATUS_CODE = "";
			objVARIABLE_ITEM_NAME01.Compulsory = false;
			objVARIABLE_ITEM_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NAME01");
			// The two item-name fields and TRANS_RMK span four columns; every other fixed field
			// spans one.
			objVARIABLE_ITEM_NAME01.COLSPAN = 4;
			objVARIABLE_ITEM_NAME01.ROWSPAN = 1;
			objVARIABLE_ITEM_NAME01.Index = 112000;
			objVARIABLE_ITEM_NAME01.NEW_LINE = false;
			objVARIABLE_ITEM_NAME01.NEW_CELL = true;
			objVARIABLE_ITEM_NAME01.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_ITEM_NAME01);
			objVARIABLE_UOM_CODE.Name = "Txt_VARIABLE_UOM_CODE";
			objVARIABLE_UOM_CODE.OnBlurEvents = "";
			objVARIABLE_UOM_CODE.Length = 10;
			objVARIABLE_UOM_CODE.Height = 0;
			objVARIABLE_UOM_CODE.Decimal_Point = 0;
			objVARIABLE_UOM_CODE.STATUS_CODE = "";
			objVARIABLE_UOM_CODE.Compulsory = false;
			objVARIABLE_UOM_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UOM_CODE");
			objVARIABLE_UOM_CODE.COLSPAN = 1;
			objVARIABLE_UOM_CODE.ROWSPAN = 1;
			objVARIABLE_UOM_CODE.Index = 113000;
			objVARIABLE_UOM_CODE.NEW_LINE = true;
			objVARIABLE_UOM_CODE.NEW_CELL = true;
			objVARIABLE_UOM_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_UOM_CODE);
			objVARIABLE_ITEM_NAME02.Name = "Txt_VARIABLE_ITEM_NAME02";
			objVARIABLE_ITEM_NAME02.OnBlurEvents = "";
			objVARIABLE_ITEM_NAME02.Length = 40;
			objVARIABLE_ITEM_NAME02.Height = 0;
			objVARIABLE_ITEM_NAME02.Decimal_Point = 0;
			objVARIABLE_ITEM_NAME02.STATUS_CODE = "";
			objVARIABLE_ITEM_NAME02.Compulsory = false;
			objVARIABLE_ITEM_NAME02.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NAME02");
			objVARIABLE_ITEM_NAME02.COLSPAN = 4;
			objVARIABLE_ITEM_NAME02.ROWSPAN = 1;
			objVARIABLE_ITEM_NAME02.Index = 114000;
			objVARIABLE_ITEM_NAME02.NEW_LINE = false;
			objVARIABLE_ITEM_NAME02.NEW_CELL = true;
			objVARIABLE_ITEM_NAME02.LINE_REVEAL = false;
			oXForm.AddObject(objVARIABLE_ITEM_NAME02);
			objMIRDTLM_TRANS_UDFX1.Name = "Txt_MIRDTLM_TRANS_UDFX1";
			objMIRDTLM_TRANS_UDFX1.OnBlurEvents = "";
			objMIRDTLM_TRANS_UDFX1.Length = 12;
			objMIRDTLM_TRANS_UDFX1.Height = 0;
			objMIRDTLM_TRANS_UDFX1.Decimal_Point = 0;
			objMIRDTLM_TRANS_UDFX1.STATUS_CODE = "ADDNEW,UPDATE";
			objMIRDTLM_TRANS_UDFX1.Compulsory = false;
			objMIRDTLM_TRANS_UDFX1.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX1");
			objMIRDTLM_TRANS_UDFX1.COLSPAN = 1;
			objMIRDTLM_TRANS_UDFX1.ROWSPAN = 1;
			objMIRDTLM_TRANS_UDFX1.Index = 115000;
			objMIRDTLM_TRANS_UDFX1.NEW_LINE = true;
			objMIRDTLM_TRANS_UDFX1.NEW_CELL = true;
			objMIRDTLM_TRANS_UDFX1.LINE_REVEAL = false;
			oXForm.AddObject(objMIRDTLM_TRANS_UDFX1);
			// UDFX1, UDFX3 and UDFX4 each keep a single XREF blur script, with browsers UGET0027A,
			// COLOR_CODE and SIZE_CODE respectively.
			objMIRDTLM_TRANS_UDFX1.Browser = objMIRDTLM_TRANS_UDFX1Brw;
			objMIRDTLM_TRANS_UDFX1Brw.UGET_CODE = "UGET0027A";
			objMIRDTLM_TRANS_UDFX1Brw.Data_Viewer = "";
			objMIRDTLM_TRANS_UDFX1Brw.ACTIVE_FIELD = "WHLOCTM.LOC_CODE";
			objMIRDTLM_TRANS_UDFX1.OnBlurEvents = "RefreshData('UGET0027A','XREF','Txt_MIRDTLM_TRANS_UDFX1');";

			objMIRDTLM_TRANS_UDFX1.UGET_CODE = "UGET0027A";

			objMIRDTLM_TRANS_UDFX3.Name = "Txt_MIRDTLM_TRANS_UDFX3";
			objMIRDTLM_TRANS_UDFX3.OnBlurEvents = "";
			objMIRDTLM_TRANS_UDFX3.Length = 12;
			objMIRDTLM_TRANS_UDFX3.Height = 0;
			objMIRDTLM_TRANS_UDFX3.Decimal_Point = 0;
			objMIRDTLM_TRANS_UDFX3.STATUS_CODE = "ADDNEW,UPDATE";
			objMIRDTLM_TRANS_UDFX3.Compulsory = false;
			objMIRDTLM_TRANS_UDFX3.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX3");
			objMIRDTLM_TRANS_UDFX3.COLSPAN = 1;
			objMIRDTLM_TRANS_UDFX3.ROWSPAN = 1;
			objMIRDTLM_TRANS_UDFX3.Index = 116000;
			objMIRDTLM_TRANS_UDFX3.NEW_LINE = false;
			objMIRDTLM_TRANS_UDFX3.NEW_CELL = true;
			objMIRDTLM_TRANS_UDFX3.LINE_REVEAL = false;
			oXForm.AddObject(objMIRDTLM_TRANS_UDFX3);
			objMIRDTLM_TRANS_UDFX3.Browser = objMIRDTLM_TRANS_UDFX3Brw;
			objMIRDTLM_TRANS_UDFX3Brw.UGET_CODE = "COLOR_CODE";
			objMIRDTLM_TRANS_UDFX3Brw.Data_Viewer = "";
			objMIRDTLM_TRANS_UDFX3Brw.ACTIVE_FIELD = "COLORTM.COLOR_CODE";
			objMIRDTLM_TRANS_UDFX3.OnBlurEvents = "RefreshData('COLOR_CODE','XREF','Txt_MIRDTLM_TRANS_UDFX3');";

			objMIRDTLM_TRANS_UDFX3.UGET_CODE = "COLOR_CODE";

			objMIRDTLM_TRANS_UDFX4.Name = "Txt_MIRDTLM_TRANS_UDFX4";
			objMIRDTLM_TRANS_UDFX4.OnBlurEvents = "";
			objMIRDTLM_TRANS_UDFX4.Length = 12;
			objMIRDTLM_TRANS_UDFX4.Height = 0;
			objMIRDTLM_TRANS_UDFX4.Decimal_Point = 0;
			objMIRDTLM_TRANS_UDFX4.STATUS_CODE = "ADDNEW,UPDATE";
			objMIRDTLM_TRANS_UDFX4.Compulsory = false;
			objMIRDTLM_TRANS_UDFX4.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_UDFX4");
			objMIRDTLM_TRANS_UDFX4.COLSPAN = 1;
			objMIRDTLM_TRANS_UDFX4.ROWSPAN = 1;
			objMIRDTLM_TRANS_UDFX4.Index = 117000;
			objMIRDTLM_TRANS_UDFX4.NEW_LINE = false;
			objMIRDTLM_TRANS_UDFX4.NEW_CELL = true;
			objMIRDTLM_TRANS_UDFX4.LINE_REVEAL = false;
			oXForm.AddObject(objMIRDTLM_TRANS_UDFX4);
			objMIRDTLM_TRANS_UDFX4.Browser = objMIRDTLM_TRANS_UDFX4Brw;
			objMIRDTLM_TRANS_UDFX4Brw.UGET_CODE = "SIZE_CODE";
			objMIRDTLM_TRANS_UDFX4Brw.Data_Viewer = "";
			objMIRDTLM_TRANS_UDFX4Brw.ACTIVE_FIELD = "SIZECDM.SIZE_CODE";
			objMIRDTLM_TRANS_UDFX4.OnBlurEvents = "RefreshData('SIZE_CODE','XREF','Txt_MIRDTLM_TRANS_UDFX4');";

			objMIRDTLM_TRANS_UDFX4.UGET_CODE = "SIZE_CODE";

			objMIRDTLM_TRANS_QTY.Name = "Txt_MIRDTLM_TRANS_QTY";
			objMIRDTLM_TRANS_QTY.OnBlurEvents = "";
			objMIRDTLM_TRANS_QTY.Length = 18;
			objMIRDTLM_TRANS_QTY.Height = 0;
			// Quantity is a float box with length 18 and two decimal places; setValue converts its
			// text to decimal.
			objMIRDTLM_TRANS_QTY.Decimal_Point = 2;
			objMIRDTLM_TRANS_QTY.STATUS_CODE = "ADDNEW,UPDATE";
			objMIRDTLM_TRANS_QTY.Compulsory = true;
			objMIRDTLM_TRANS_QTY.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_QTY");
			objMIRDTLM_TRANS_QTY.COLSPAN = 1;
			objMIRDTLM_TRANS_QTY.ROWSPAN = 1;
			objMIRDTLM_TRANS_QTY.Index = 119000;
			objMIRDTLM_TRANS_QTY.NEW_LINE = true;
			objMIRDTLM_TRANS_QTY.NEW_CELL = true;
			objMIRDTLM_TRANS_QTY.LINE_REVEAL = false;
			oXForm.AddObject(objMIRDTLM_TRANS_QTY);
			objMIRDTLM_REFX_NO.Name = "Txt_MIRDTLM_REFX_NO";
			objMIRDTLM_REFX_NO.OnBlurEvents = "";
			objMIRDTLM_REFX_NO.Length = 15;
			objMIRDTLM_REFX_NO.Height = 0;
			objMIRDTLM_REFX_NO.Decimal_Point = 0;
			objMIRDTLM_REFX_NO.STATUS_CODE = "ADDNEW,UPDATE";
			objMIRDTLM_REFX_NO.Compulsory = false;
			objMIRDTLM_REFX_NO.Caption = _Captions.Caption(UID_CODE, "lbl_REFX_NO");
			objMIRDTLM_REFX_NO.COLSPAN = 1;
			objMIRDTLM_REFX_NO.ROWSPAN = 1;
			objMIRDTLM_REFX_NO.Index = 120000;
			objMIRDTLM_REFX_NO.NEW_LINE = false;
			objMIRDTLM_REFX_NO.NEW_CELL = true;
			objMIRDTLM_REFX_NO.LINE_REVEAL = false;
			oXForm.AddObject(objMIRDTLM_REFX_NO);
			objMIRDTLM_TRANS_RMK.Name = "Txt_MIRDTLM_TRANS_RMK";
			objMIRDTLM_TRANS_RMK.OnBlurEvents = "";
			objMIRDTLM_TRANS_RMK.Length = 80;
			objMIRDTLM_TRANS_RMK.Height = 0;
			objMIRDTLM_TRANS_RMK.Decimal_Point = 0;
			objMIRDTLM_TRANS_RMK.STATUS_CODE = "ADDNEW,UPDATE";
			objMIRDTLM_TRANS_RMK.Compulsory = false;
			objMIRDTLM_TRANS_RMK.Caption = _Captions.Caption(UID_CODE, "lbl_TRANS_RMK");
			objMIRDTLM_TRANS_RMK.COLSPAN = 4;
			objMIRDTLM_TRANS_RMK.ROWSPAN = 1;
			objMIRDTLM_TRANS_RMK.Index = 121000;
			objMIRDTLM_TRANS_RMK.NEW_LINE = true;
			objMIRDTLM_TRANS_RMK.NEW_CELL = true;
			objMIRDTLM_TRANS_RMK.LINE_REVEAL = false;
			oXForm.AddObject(objMIRDTLM_TRANS_RMK);
			
			// Process loads the user-defined field rows; each row becomes one control added to the
			// form after the fixed fields.
			oZZCDF.Process();
			foreach(VContexts oZZCDF_Context in oZZCDF.ZZCDFS)
			{
				AComponent webControl;
				// CDF_TP_CODE picks the control type. D gives a date box, L a check box and N a
				// float box; any other code, including an empty one, gives a text box.
				if (oZZCDF_Context.getValue("CDF_TP_CODE") == "D")
				{
					webControl = new WebDateBox();

				}
				else if (oZZCDF_Context.getValue("CDF_TP_CODE") == "L")
				{
					webControl = new WebCheckBox();
   				}
				else if(oZZCDF_Context.getValue("CDF_TP_CODE") == "N")
				{
					webControl = new WebFloatBox();
				}
				else
				{
					webControl = new WebTextBox();
				}
				// The control name is Txt_CDF_ plus CDF_CODE, so a row with CDF_CODE X1 yields
				// Txt_CDF_X1. Two rows with the same code would give two controls with the same
				// name.
				webControl.Name = "Txt_CDF_" + oZZCDF_Context.getValue("CDF_CODE");
				webControl.Length = oZZCDF_Context.getInteger("CDF_LENGTH");
				webControl.Height = 1;
				webControl.Decimal_Point = oZZCDF_Context.getInteger("DECIMAL_POINT");
				webControl.STATUS_CODE = oZZCDF_Context.getValue("STATUS_CODE");
				// A nullable column gives a control that is not compulsory, and a non-nullable
				// column gives a compulsory one.
				webControl.Compulsory = !oZZCDF_Context.getBoolean("COLUMN_NULLABLE");

				// A non-empty LABEL_ID is looked up as a caption for this screen; otherwise the
				// row's CDF_NAME01 text is shown as it is.
				if (oZZCDF_Context.getValue("LABEL_ID") != "")
				{
					webControl.Caption = _Captions.Caption(UID_CODE, oZZCDF_Context.getValue("LABEL_ID"));
				}
				else
				{
					webControl.Caption = oZZCDF_Context.getValue("CDF_NAME01");
				}

				webControl.COLSPAN = 1;
				webControl.ROWSPAN = 1;
				// Index comes from the row's ORDINAL rather than the 1000-step numbers of the
				// fixed fields, and every user-defined control has NEW_LINE set.
				webControl.Index = oZZCDF_Context.getInteger("ORDINAL");
				webControl.NEW_LINE = true;
				webControl.NEW_CELL = true;
				webControl.LINE_REVEAL = false;

				// Each control is kept in _ZZCDFControls as well as added to the form. This keeps the
				// dynamic controls reachable apart from the fixed ones.
				_ZZCDFControls.Add(webControl);
				oXForm.AddObject(webControl);
			}

			// The security and audit captions are attached through AuthObject only when
			// AccessRight grants SECURITY_CODE to this logon id on this screen. Without that grant
			// the captions exist but are never placed on the form.
			if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
			{

				objMIRDTLM_USECURITY_CODE1.NEW_LINE = true;
				objMIRDTLM_USECURITY_CODE1.Name = "Txt_MIRDTLM_USECURITY_CODE1";
				objMIRDTLM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
				oXForm.AuthObject(objMIRDTLM_USECURITY_CODE1);
		
				objMIRDTLM_USECURITY_CODE2.Name = "Txt_MIRDTLM_USECURITY_CODE2";
				objMIRDTLM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
				oXForm.AuthObject(objMIRDTLM_USECURITY_CODE2);
		
				objMIRDTLM_USECURITY_CODE3.NEW_LINE = true;
				objMIRDTLM_USECURITY_CODE3.Name = "Txt_MIRDTLM_USECURITY_CODE3";
				objMIRDTLM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
				oXForm.AuthObject(objMIRDTLM_USECURITY_CODE3);
		
				objMIRDTLM_USECURITY_CODE4.Name = "Txt_MIRDTLM_USECURITY_CODE4";
				objMIRDTLM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
				oXForm.AuthObject(objMIRDTLM_USECURITY_CODE4);
		
				objMIRDTLM_USECURITY_CODE5.NEW_LINE = true;
				objMIRDTLM_USECURITY_CODE5.Name = "Txt_MIRDTLM_USECURITY_CODE5";
				objMIRDTLM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
				oXForm.AuthObject(objMIRDTLM_USECURITY_CODE5);
		
				objMIRDTLM_USECURITY_CODE6.Name = "Txt_MIRDTLM_USECURITY_CODE6";
				objMIRDTLM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
				oXForm.AuthObject(objMIRDTLM_USECURITY_CODE6);
		
				objMIRDTLM_USECURITY_RIGHT.NEW_LINE = true;
				objMIRDTLM_USECURITY_RIGHT.Name = "Txt_MIRDTLM_USECURITY_RIGHT";
				objMIRDTLM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
				oXForm.AuthObject(objMIRDTLM_USECURITY_RIGHT);
		
				objMIRDTLM_USTAGE_CODE.NEW_LINE = false;
				objMIRDTLM_USTAGE_CODE.Name = "Txt_MIRDTLM_USTAGE_CODE";
				objMIRDTLM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
				oXForm.AuthObject(objMIRDTLM_USTAGE_CODE);
		
				objMIRDTLM_UZADD_DATE.NEW_LINE = true;
				objMIRDTLM_UZADD_DATE.Name = "Txt_MIRDTLM_UZADD_DATE";
				objMIRDTLM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
				oXForm.AuthObject(objMIRDTLM_UZADD_DATE);
		
				objMIRDTLM_UZADD_USER.Name = "Txt_MIRDTLM_UZADD_USER";
				objMIRDTLM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
				oXForm.AuthObject(objMIRDTLM_UZADD_USER);
		
				objMIRDTLM_UZCHG_DATE.NEW_LINE = true;
				objMIRDTLM_UZCHG_DATE.Name = "Txt_MIRDTLM_UZCHG_DATE";
				objMIRDTLM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
				oXForm.AuthObject(objMIRDTLM_UZCHG_DATE);
		
				objMIRDTLM_UZCHG_USER.Name = "Txt_MIRDTLM_UZCHG_USER";
				objMIRDTLM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
				oXForm.AuthObject(objMIRDTLM_UZCHG_USER);
				
		
			}

			// The hidden UXDIR field is added for every user, outside the permission check.
			objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
			objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
			objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
			objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
			objDATA_VFS_UXDIR_CODE.Index = 102002;
			objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
			oXForm.AddObject(objDATA_VFS_UXDIR_CODE);

			// The screen-code caption is attached through AuthObject whatever the permission
			// result, and it shows UID_CODE.
			objMIRDTLM_XUID_CODE.NEW_LINE = true;
			objMIRDTLM_XUID_CODE.Name = "Txt_MIRDTLM_XUID_CODE";
			objMIRDTLM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
			objMIRDTLM_XUID_CODE.Text = UID_CODE;
			oXForm.AuthObject(objMIRDTLM_XUID_CODE);

			_Captions.Caption(UID_CODE, "lbl_XUID_CODE");

			// Dependencies are processed only after every control, including the user-defined
			// ones, has been added.
			oXDepend.Process();
			oXForm.AddXDepend(oXDepend.Depends);

			// The form goes to the window only now, once every field and dependency is in place.
			oWindow.AddWebForm(oXForm);

			// The grid shows 15 rows per page in VIEW status. Its own OnInit runs with the request
			// context before WxfLook_Up is set.
			_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
			_WebCellsPanel.Name = "Wxf";
			_WebCellsPanel.UID_CODE = UID_CODE;
			_WebCellsPanel.USQL_CODE = "QID02812B";
			_WebCellsPanel.STATUS_CODE = "VIEW";
			_WebCellsPanel.IsRender = true;
			_WebCellsPanel.DbName = DbName;
			_WebCellsPanel.PageSize = 15;
      _WebCellsPanel.OnInit(objHttpContext);
      _WebCellsPanel.WxfLook_Up = true;

      // The grid is added to the window only while it has a query code.
      if (_WebCellsPanel.USQL_CODE != "")
			{
				oWindow.AddWxfPanel(_WebCellsPanel);
			}
			oWindow.DbName = DbName;
      // The window's OnInit runs last, after the panels, lookup, form and grid have all been
      // added.
      oWindow.OnInit(objHttpContext);
		}


		/// <summary>
		/// Produces the page. It stores view state in the panels, builds the toolbar, copies the
		/// view and stage codes into the status data, window and grid, applies the filters,
		/// processes the grid and renders the window. It needs OnInit to have run, since it uses
		/// Trans, oWindow and the grid set up there.
		/// </summary>
		public void Render(HtmlTextWriter objTextWriter)
		{
			// View status is taken from the grid as OnInit left it; the stage is the code read in
			// OnInit or set since.
			objWebPanels.setValue("UID02812B", "view_status", _WebCellsPanel.VIEW_STATUS);
			objWebPanels["UID02812B", "stage"] = ZZVIEW_STAGEU_CODE;

			// The BASIC toolbar reads the entity's DATA_STATUS_CODE as it stands when Render runs,
			// so the entity should be loaded before this.
			dbToolbar oToolbar = new dbToolbar();
			oToolbar.BTNS_CODE = "BASIC;";
			oToolbar.UID_CODE = UID_CODE;
			oToolbar.Trans = Trans;
			oToolbar.DATA_STATUS_CODE = _UID02812BEntity.DATA_STATUS_CODE;
			oToolbar.Process();
			objWebBTNS = oToolbar.XWebBTNS;

			ZZBTNS oZZBTNS = new ZZBTNS();
			oZZBTNS.BTNS_CODE = "UID02812B_FUNS;Basic_VFS";
			oZZBTNS.UID_CODE = UID_CODE;
			oZZBTNS.BTN_CLASS_CODE = "FUNS";
			oZZBTNS.Trans = Trans;
			oZZBTNS.DATA_STATUS_CODE = _UID02812BEntity.DATA_STATUS_CODE;
			oZZBTNS.Process();

			ZZBTNS oZZBTNS2 = new ZZBTNS();
			oZZBTNS2.BTNS_CODE = "ADVANCE;UID02812B";
			oZZBTNS2.UID_CODE = UID_CODE;
			oZZBTNS2.BTN_CLASS_CODE = "PRINT";
			oZZBTNS2.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			oZZBTNS2.Trans = Trans;
			oZZBTNS2.DATA_STATUS_CODE = _UID02812BEntity.DATA_STATUS_CODE;
			oZZBTNS2.Process();
			oWindow.AddToolBar(objWebBTNS);

			// The stage caption shows the current stage code whether or not it was placed on the
			// form.
			objMIRDTLM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;

			// Writing the view codes back into the status data carries them to the window, which
			// receives this status object just before rendering.
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
			oWindow.VIEW_STATUS_CODE= ZZVIEW_STATUS_CODE;
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;

			_WebCellsPanel.Trans = Trans;
			_WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			_WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.ZZEventArgs = ZZEventArgs;
			// The grid's pointer value follows the entity, so swapping Entity before Render
			// changes it.
			_WebCellsPanel.Pointer_Value = _UID02812BEntity.PK_DATA;

			if (_WebCellsPanel.USQL_CODE != "")
			{
				// Rows are always limited to MIRDTLM.MI_NO equal to the XMI_NO value stored in the
				// panels under UID02812A.
				_WebCellsPanel.AddSimpleWhereClause("MIRDTLM", "MI_NO", objWebPanels["UID02812A", "XMI_NO"]);
				// The quick-lookup filter applies only when both the chosen option and the search
				// text are non-empty.
				if (_WebOption.Text != "" && _WebLookup.Text != "")
				{

					// Builds the ten-column list for the any-column case. It starts with a
					// separator, giving ";MIRDTLM.MI_NO;MIRDTLM.MI_DT;...;MIRDTLM.TRANS_RMK".
					string opt_item = "";
					opt_item += ";MIRDTLM.MI_NO";
					opt_item += ";MIRDTLM.MI_DT";
					opt_item += ";MIRDTLM.TRANS_WO_DT";
					opt_item += ";MIRDTLM.TRANS_WO_NO";
					opt_item += ";MIRDTLM.ITEM_NO";
					opt_item += ";MIRDTLM.TRANS_UDFX1";
					opt_item += ";MIRDTLM.TRANS_UDFX3";
					opt_item += ";MIRDTLM.TRANS_UDFX4";
					opt_item += ";MIRDTLM.REFX_NO";
					opt_item += ";MIRDTLM.TRANS_RMK";

					ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
					// There are three cases. Option text containing a ';' is already a column list
					// and is searched as any-column. The bare ZZLOOKUP_ANY_COLUMN key expands to
					// opt_item. Anything else, such as MIRDTLM.ITEM_NO, is one column with an
					// empty first argument. For example, option "MIRDTLM.ITEM_NO;MIRDTLM.REFX_NO"
					// with lookup "A1" searches those two columns for "A1".
					if (_WebOption.Text.IndexOf(";") >= 0)
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
	    			}
					else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", opt_item, _WebLookup.Text);
					}
					else
					{
						_WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
					}
				}
			}

			// Process runs after the MI_NO filter and any lookup filter have been added.
			_WebCellsPanel.Process();
		
			oWindow.WindowsStatus = _STATUS_DATA;
			oWindow.UID_CODE = "UID02812B";
			oWindow.Template = "";

			oWindow.Trans = Trans;
			// Exceptions collected by the caller are handed to the window just before it renders.
			oWindow.Exceptions = Exceptions;
			oWindow.Render(objTextWriter);
		}


    /// <summary>
    /// Lets the caller load or read the entity that setValue, getValue and Render work on.
    /// </summary>
    public UID02812BE Entity
		{
			get { return _UID02812BEntity; }
			set { _UID02812BEntity = value; }
		}

		/// <summary>
		/// ZZLookup and ZZWebOption pass straight through to the Text of the lookup and option
		/// controls, which Render uses to filter the grid.
		/// </summary>
		public string ZZLookup
		{
			get {return _WebLookup.Text;}
			set {_WebLookup.Text = value;}
		}

		public string ZZWebOption
		{
			get {return _WebOption.Text;}
			set {_WebOption.Text = value;}
		}

		/// <summary>
		/// Setting the panels before OnInit has no lasting effect, because OnInit replaces them
		/// with the panels dbTab creates.
		/// </summary>
		public WebPanels ZZPanels
		{
			get {return objWebPanels;}
			set {objWebPanels = value;}
		}

		/// <summary>
		/// OnInit overwrites DbName from ZZGeneral.DbName.
		/// </summary>
		public string DbName
		{
			get {return _DbName;}
			set {_DbName = value;}
		}

		/// <summary>
		/// OnInit overwrites ZZLiveBlock from the status data, so a value set here lasts only if it
		/// is set after OnInit.
		/// </summary>
		public string ZZLiveBlock
		{
			get {return _ZZLiveBlock;}
			set {_ZZLiveBlock = value;}
		}
    /// <summary>
    /// Filled from the live block in OnInit.
    /// </summary>
    public string ZZLOGON_ID
    {
			get {return _ZZLOGON_ID;}
			set {_ZZLOGON_ID = value;}
		}

		public string ZZEventOpts
    {
      get {return _ZZEventOpts;}
      set {_ZZEventOpts = value;}
    }

    public string ZZVIEW_STATUS_CODE
    {
      get {return _ZZVIEW_STATUS_CODE;}
      set {_ZZVIEW_STATUS_CODE = value;}
    }
    public string ZZVIEW_STAGEU_CODE
    {
      get {return _ZZVIEW_STAGEU_CODE;}
      set {_ZZVIEW_STAGEU_CODE = value;}
    }
    public string ZZEventStatus
    {
      get {return _ZZEventStatus;}
      set {_ZZEventStatus = value;}
    }
    public string ZZEventStage
		{
      get {return _ZZEventStage;}
      set {_ZZEventStage = value;}
    }
    public string ZZEventArgs
    {
      get {return _ZZEventArgs;}
      set {_ZZEventArgs = value;}
    }
    /// <summary>
    /// Read in OnInit and passed to the window there, so a later change here does not reach the
    /// window.
    /// </summary>
    public string LOGON_LANG
    {
      get {return _LOGON_LANG;}
      set {_LOGON_LANG = value;}
    }
		public string ATVT_CODE
		{
			get { return _ATVT_CODE;}
			set { _ATVT_CODE = value;}
		}
		/// <summary>
		/// Starts as NONE and is separate from the entity's DATA_STATUS_CODE, which is the value
		/// the toolbars read.
		/// </summary>
		public string DATA_STATUS_CODE
		{
			get { return _DATA_STATUS_CODE;}
			set { _DATA_STATUS_CODE = value;}
		}
	}
}
