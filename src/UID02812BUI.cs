/*
 * Handles one request for the UID02812B panel. OnInit loads the view from the HTTP context and
 * passes on its database name, event arguments, view status and logon id. Process then opens a
 * writeable StreamContext on that database, gives it to the business component, initializes the
 * component and runs base.Process. Each On* handler calls one business-component method with the
 * view's entity, copies results to the view when allowed, and always passes the returned
 * exceptions on. Process rolls back on any exception and always closes Trans, so it relies on
 * OnInit having set DbName first.
 */
using System;
using System.Web;
using System.Web.UI;

using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
    public class UID02812BUI : BaseAction
    {
        /// <summary>
        /// Used as the source tag on every ZZTrace call in this class.
        /// </summary>
        const string ZFILE_NAME = "UID02812BC";

        const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// One instance is shared by OnRetrieve and OnUserDef. Values assigned in one call stay set
        /// for later calls on the same object, including the nested OnRetrieve("NEXT") made from
        /// OnDelete.
        /// </summary>
        private XEventArgs _XEventArgs = new XEventArgs();

        /// <summary>
        /// 業務元件
        /// </summary>
        private UID02812BM _UID02812BM = new UID02812BM();

        private WebLookup objWebLookup = new WebLookup();

        private WebOption objWebOption = new WebOption();

        /// <summary>
        /// 模主版配製之介面
        /// </summary>
        private WebCellsPanel oWebWxfPanel = new WebCellsPanel();

        /// <summary>
        /// 展示層組件
        /// </summary>
        private ZZCaptions _Captions = new ZZCaptions();

        /// <summary>
        /// 表現層組件
        /// </summary>
        private UID02812BV _UID02812BV = new UID02812BV();

        public UID02812BUI()
            : base()
        {
        }

        /// <summary>
        /// 處理擷取事件
        /// </summary>
        /// <param name="cDefined_Code"></param>
        public override void OnRetrieve(String cDefined_Code)
        {
            // Builds the retrieval arguments according to cDefined_Code. LOOKUP sets the search
            // text and column, PICKUP reads MI_DT from the event options, and ACTIVETAB restores
            // the lookup saved for panel "UID02812B". Any other code, such as "NEXT", skips all
            // three branches. Every path then calls Retrieves.
            _XEventArgs.UDEF_CODE = cDefined_Code;

            // Assignments to MI_DT and MI_NO below go to the object returned by the view's Entity
            // property.
            UID02812BE objEntity = _UID02812BV.Entity;

            if (cDefined_Code == "LOOKUP")
            {
                // An empty ZZWebOption falls through to the else branch. There the search column
                // sent is "MI_DT", but the stored column is the empty option.
                if (_UID02812BV.ZZWebOption != "")
                {
                    // A specific column name is sent as is and also saved under panel "UID02812B",
                    // so ACTIVETAB can restore the same lookup later.
                    if (_UID02812BV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02812BV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02812BV.ZZWebOption;

                        _UID02812BV.ZZPanels["UID02812B", "lookup"] = _UID02812BV.ZZLookup;
                        _UID02812BV.ZZPanels["UID02812B", "column"] = _UID02812BV.ZZWebOption;
                    }
                    else
                    {
                        // Each step appends ";" and then a column, so the result begins with a
                        // separator: ";MIRDTLM.MI_NO;MIRDTLM.MI_DT;...;MIRDTLM.TRANS_RMK", ten
                        // columns in all.
                        string v_LOOKUP_COLUMN_NAME = "";

                        v_LOOKUP_COLUMN_NAME = v_LOOKUP_COLUMN_NAME + ";" + "MIRDTLM.MI_NO";
                        v_LOOKUP_COLUMN_NAME = v_LOOKUP_COLUMN_NAME + ";" + "MIRDTLM.MI_DT";
                        v_LOOKUP_COLUMN_NAME = v_LOOKUP_COLUMN_NAME + ";" + "MIRDTLM.TRANS_WO_DT";
                        v_LOOKUP_COLUMN_NAME = v_LOOKUP_COLUMN_NAME + ";" + "MIRDTLM.TRANS_WO_NO";
                        v_LOOKUP_COLUMN_NAME = v_LOOKUP_COLUMN_NAME + ";" + "MIRDTLM.ITEM_NO";
                        v_LOOKUP_COLUMN_NAME = v_LOOKUP_COLUMN_NAME + ";" + "MIRDTLM.TRANS_UDFX1";
                        v_LOOKUP_COLUMN_NAME = v_LOOKUP_COLUMN_NAME + ";" + "MIRDTLM.TRANS_UDFX3";
                        v_LOOKUP_COLUMN_NAME = v_LOOKUP_COLUMN_NAME + ";" + "MIRDTLM.TRANS_UDFX4";
                        v_LOOKUP_COLUMN_NAME = v_LOOKUP_COLUMN_NAME + ";" + "MIRDTLM.REFX_NO";
                        v_LOOKUP_COLUMN_NAME = v_LOOKUP_COLUMN_NAME + ";" + "MIRDTLM.TRANS_RMK";

                        _XEventArgs.Data["LOOKUP_DATA"] = _UID02812BV.ZZLookup;
                        _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = v_LOOKUP_COLUMN_NAME;

                        _UID02812BV.ZZPanels["UID02812B", "lookup"] = _UID02812BV.ZZLookup;
                        // Saves the ZZLOOKUP_ANY_COLUMN marker rather than the built list. After
                        // ACTIVETAB restores it, the next LOOKUP comes back to this branch and
                        // rebuilds the list.
                        _UID02812BV.ZZPanels["UID02812B", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }
                }
                else
                {
                    _XEventArgs.Data["LOOKUP_DATA"] = _UID02812BV.ZZLookup;
                    _XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "MI_DT";

                    _UID02812BV.ZZPanels["UID02812B", "lookup"] = _UID02812BV.ZZLookup;
                    _UID02812BV.ZZPanels["UID02812B", "column"] = _UID02812BV.ZZWebOption;
                }
            }
            else if (cDefined_Code == "PICKUP")
            {
                // Splits ZZEventOpts into key=value pairs separated by '|', with values decoded
                // according to DecodeBase64. Only the "MI_DT" entry is used.
                Spliter objEventOpts = new Spliter(_UID02812BV.ZZEventOpts);

                objEventOpts.Separator = '|';
                objEventOpts.Separatorb = '=';
                objEventOpts.DecodeBase64 = true;
                objEventOpts.Split();

                objEntity.MI_DT = objEventOpts["MI_DT"];
            }
            else if (cDefined_Code == "ACTIVETAB")
            {
                // Restores the lookup text, column and stage stored under panel "UID02812B", along
                // with the view status context, when the tab is activated.
                _UID02812BV.ZZLookup = _UID02812BV.ZZPanels["UID02812B", "lookup"];
                _UID02812BV.ZZWebOption = _UID02812BV.ZZPanels["UID02812B", "column"];
                _UID02812BV.ZZEventStage = _UID02812BV.ZZPanels["UID02812B", "stage"];

                oWebWxfPanel.VIEW_STATUS = _UID02812BV.ZZPanels.getVContexts("UID02812B", "view_status");
                objEntity.MI_NO = _UID02812BV.ZZPanels["UID02812A", "XMI_NO"];
            }

            // Every branch, including PICKUP and "NEXT", takes MI_NO from the XMI_NO entry stored
            // for panel UID02812A, so each retrieval is tied to that panel's number.
            objEntity.MI_NO = _UID02812BV.ZZPanels["UID02812A", "XMI_NO"];

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");

            // Retrieves receives the shared event arguments together with the entity filled above.
            UID02812BE objOutput = _UID02812BM.Retrieves(_XEventArgs, objEntity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objOutput.DATA_STATUS_CODE);

            foreach (LogisticException oex in objOutput.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + oex.Name + " - " + oex.Logistic + " - " + oex.Refx);
            }

            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + objOutput.Exceptions.Count);

            ZZTrace.Debug(ZFILE_NAME, objOutput.MI_DT);

            // In both branches the returned entity and status codes reach the view only when
            // DATA_STATUS_CODE is "Verified". Any other status, including the default "Unproven",
            // leaves the view's entity unchanged. Retrieval never commits Trans.
            if (cDefined_Code == "LOOKUP")
            {
                if (objOutput.DATA_STATUS_CODE == "Verified")
                {
                    _UID02812BV.Entity = objOutput;
                    _UID02812BV.ZZVIEW_STATUS_CODE = _UID02812BV.ZZEventStatus;
                    _UID02812BV.ZZVIEW_STAGEU_CODE = _UID02812BV.ZZEventStage;
                }
            }
            else
            {
                if (objOutput.DATA_STATUS_CODE == "Verified")
                {
                    _UID02812BV.Entity = objOutput;
                    _UID02812BV.ZZVIEW_STATUS_CODE = _UID02812BV.ZZEventStatus;
                    _UID02812BV.ZZVIEW_STAGEU_CODE = _UID02812BV.ZZEventStage;
                }
            }

            // The view's exception list is replaced on every call, whatever the status.
            _UID02812BV.Exceptions = objOutput.Exceptions;
        }

        /// <summary>
        /// 處理預設值事件
        /// </summary>
        public override void OnDefault()
        {
            // Default returns a new entity. Trans is committed and the view updated only when that
            // entity carries no exceptions; otherwise nothing is committed here.
            UID02812BE objOutput = _UID02812BM.Default(_UID02812BV.Entity);

            if (objOutput.Exceptions.Count == 0)
            {
                Trans.Commit();

                _UID02812BV.Entity = objOutput;
                _UID02812BV.ZZVIEW_STATUS_CODE = _UID02812BV.ZZEventStatus;
                _UID02812BV.ZZVIEW_STAGEU_CODE = _UID02812BV.ZZEventStage;
            }

            _UID02812BV.Exceptions = objOutput.Exceptions;
        }

        /// <summary>
        /// 處理更新事件
        /// </summary>
        public override void OnUpdate()
        {
            // Same pattern as OnAddNew: trace the result, then commit and copy the entity to the
            // view only when Exceptions is empty.
            UID02812BE objOutput = _UID02812BM.Update(_UID02812BV.Entity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objOutput.DATA_STATUS_CODE);

            foreach (LogisticException oex in objOutput.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + oex.Name + " - " + oex.Logistic + " - " + oex.Refx);
            }

            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + objOutput.Exceptions.Count);

            if (objOutput.Exceptions.Count == 0)
            {
                Trans.Commit();

                _UID02812BV.Entity = objOutput;
                _UID02812BV.ZZVIEW_STATUS_CODE = _UID02812BV.ZZEventStatus;
                _UID02812BV.ZZVIEW_STAGEU_CODE = _UID02812BV.ZZEventStage;
            }

            _UID02812BV.Exceptions = objOutput.Exceptions;
        }

        /// <summary>
        /// 處理新增事件
        /// </summary>
        public override void OnAddNew()
        {
            // Commit comes before the view update. A failing add leaves the view's entity as
            // entered, and Process later closes Trans without a commit.
            UID02812BE objOutput = _UID02812BM.AddNew(_UID02812BV.Entity);

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objOutput.DATA_STATUS_CODE);

            foreach (LogisticException oex in objOutput.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + oex.Name + " - " + oex.Logistic + " - " + oex.Refx);
            }

            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + objOutput.Exceptions.Count);

            if (objOutput.Exceptions.Count == 0)
            {
                Trans.Commit();

                _UID02812BV.Entity = objOutput;
                _UID02812BV.ZZVIEW_STATUS_CODE = _UID02812BV.ZZEventStatus;
                _UID02812BV.ZZVIEW_STAGEU_CODE = _UID02812BV.ZZEventStage;
            }

            _UID02812BV.Exceptions = objOutput.Exceptions;
        }

        /// <summary>
        /// 處理刪除事件
        /// </summary>
        public override void OnDelete()
        {
            // After a successful delete, Trans is committed and OnRetrieve("NEXT") runs. "NEXT"
            // matches none of its branches, so it retrieves using MI_NO from panel UID02812A.
            UID02812BE objOutput = _UID02812BM.Delete(_UID02812BV.Entity);

            if (objOutput.Exceptions.Count == 0)
            {
                Trans.Commit();
                OnRetrieve("NEXT");

                // These are set again after the nested OnRetrieve, which sets them only on a
                // "Verified" result.
                _UID02812BV.ZZVIEW_STATUS_CODE = _UID02812BV.ZZEventStatus;
                _UID02812BV.ZZVIEW_STAGEU_CODE = _UID02812BV.ZZEventStage;
            }

            // This overwrites the exception list set by the nested OnRetrieve. After a successful
            // delete, the view therefore shows the delete's empty list, not any retrieval errors.
            _UID02812BV.Exceptions = objOutput.Exceptions;
        }

        /// <summary>
        /// 處理自訂事件
        /// </summary>
        /// <param name="cAction_Code"></param>
        /// <param name="cDefined_Code"></param>
        public override void OnUserDef(String cAction_Code, String cDefined_Code)
        {
            // The shared arguments carry the action, the defined code, the current view status and
            // the sender name "UID02812B" into UserDefine. Unlike the other write handlers, this
            // path does not commit Trans.
            _XEventArgs.UDEF_CODE = cDefined_Code;
            _XEventArgs.Events = cAction_Code;
            _XEventArgs.STATUS_CODE = _UID02812BV.ZZVIEW_STATUS_CODE;
            _XEventArgs.Sender = "UID02812B";

            UID02812BE objOutput = _UID02812BM.UserDefine(_XEventArgs, _UID02812BV.Entity);

            if (objOutput.Exceptions.Count == 0)
            {
                _UID02812BV.Entity = objOutput;
                _UID02812BV.ZZVIEW_STATUS_CODE = _UID02812BV.ZZEventStatus;
                _UID02812BV.ZZVIEW_STAGEU_CODE = _UID02812BV.ZZEventStage;

                ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
            }

            _UID02812BV.Exceptions = objOutput.Exceptions;
        }

        public override void Process()
        {
            // A new StreamContext on DbName is opened for each call and set writeable before it is
            // shared with the business component. ZZLiveBlock is copied over before Initialize
            // runs.
            try
            {
                Trans = new StreamContext(DbName);
                Trans.Writeable = true;
                _UID02812BM.Trans = Trans;

                _UID02812BM.ZZLiveBlock = _UID02812BV.ZZLiveBlock;

                _UID02812BM.Initialize();

                base.Process();

                ZZTrace.Debug(ZFILE_NAME, "Process");
            }
            catch (LogisticException Ex)
            {
                // A LogisticException is shown as it is, and a failed rollback is traced rather
                // than rethrown.
                _UID02812BV.Exceptions.Add(Ex);
                ZZTrace.Error(ZFILE_NAME, Ex);

                try { Trans.RollBack(); } catch (Exception Eex) { ZZTrace.Error(ZFILE_NAME, Eex); }
            }
            catch (Exception Ex)
            {
                // Other errors are shown on the view and traced, and rollback errors are swallowed.
                _UID02812BV.Exceptions.Add(new LogisticException("UID02812B", "Exception", Ex.Message));
                ZZTrace.Error(ZFILE_NAME, Ex);

                try { Trans.RollBack(); }
                catch (Exception) { }
            }
            finally
            {
                // Runs on success and on both error paths, so the business component's connection
                // is closed after every request.
                Trans.Close();
                ZZTrace.Debug(ZFILE_NAME, "Finally");
            }
        }

        /// <summary>
        /// 處理擷取控制項目異動值；執行相關預設值作業；處理相關欄位控制作業；並執行相關粹取資料之命令。
        /// </summary>
        public override void OnInit(HttpContext objHttpContext)
        {

            // The view is initialized first, because the DbName, event arguments, status and logon
            // id copied below come from it.
            _UID02812BV.OnInit(objHttpContext);

            DbName = _UID02812BV.DbName;



            base.DbName = _UID02812BV.DbName;
            base.ZZEventArgs = _UID02812BV.ZZEventArgs;
            base.ZZVIEW_STATUS_CODE = _UID02812BV.ZZVIEW_STATUS_CODE;

            _UID02812BM.ZZLOGON_ID = _UID02812BV.ZZLOGON_ID;

            // setValue runs only after the base and the business component have received their
            // values.
            _UID02812BV.setValue();
        }

        /// <summary>
        /// 處理頁面產出之作業
        /// </summary>
        public override void Render(HtmlTextWriter objTextWriter)
        {
            // getValue is called before the view writes the page.
            _UID02812BV.getValue();

            _UID02812BV.Render(objTextWriter);
        }

    }
}
