/*
 * Keeps material-issue detail rows in the MIRDTLM table, keyed by MI_DT, for the screen code
 * UID02812B. It checks document rights, fills defaults, validates references against header,
 * work-order, part, location, colour and size lookups, pages or looks up records, and adds,
 * updates or deletes them. Initialize copies the inherited Trans, ZZLiveBlock and ZZLOGON_ID into
 * the helper objects, so it has to run before the other methods use them. AddNew and Update run
 * Verify first and stop on any collected error. Most paths then fill the entity through the same
 * chain: header by MI_NO, work order by WO_DT, then part by ITEM_NO, with the shared
 * data-permission helper retargeted before each query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.Entity;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Trans, ZZLiveBlock and ZZLOGON_ID come from BLogic. Problems found here are reported by
	/// adding LogisticException entries to the entity's Exceptions list and returning the entity;
	/// no method in the class throws them itself.
	/// </summary>
	public class UID02812BM : BLogic
	{
	
		/// <summary>
		/// Source tag passed to every ZZTrace.Debug call, so the trace lines of this class can be
		/// picked out.
		/// </summary>
		private const string ZFILE_NAME="UID02812BM";
		private const string IXLELIN_EDITION = "MIN";
		/// <summary>
		/// Scratch query object reused by every lookup block. Each block builds a new
		/// CriteriaRetrieve before using it, so nothing carries over from one lookup to the next.
		/// </summary>
		private CriteriaRetrieve objRetrieveEntity;
		/// <summary>
		/// Holds the rows of the latest lookup; only element 0 is read, because every lookup sets
		/// Top to 1.
		/// </summary>
		private List<EntityObject> objEntityContainer;
		/// <summary>
		/// Root condition of the query currently being built. Retrieves reassigns it during
		/// enrichment, but only after its main query has already run.
		/// </summary>
		private Condition objCondition;
		/// <summary>
		/// Supplies configured field defaults to Default(); the constructor tags it with the screen
		/// code.
		/// </summary>
		private ZZDefault objDefault = new ZZDefault();
		/// <summary>
		/// Adds row-level access filters to queries. Its TABLE_NAME is set just before each
		/// AccessCondition call, so the filter matches the table that query reads.
		/// </summary>
		private ZZDataPermission _DataPermission = new ZZDataPermission();
		/// <summary>
		/// Answers the document-level ACCESS, ADDNEW, UPDATE and DELETE checks that open the public
		/// methods.
		/// </summary>
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		/// <summary>
		/// Reads user settings; Retrieves uses it for the ZZOrderByAsc sort direction.
		/// </summary>
		private ZZSetting _Setting = new ZZSetting();
		/// <summary>
		/// Formats the audit DateTime values into the strings stored in the UZADD_DATE and
		/// UZCHG_DATE fields.
		/// </summary>
		private XConvert _Convert = new XConvert();
		
		/// <summary>
		/// Only the screen code is set here, because Trans and the logon ID are not wired into the
		/// helpers until Initialize runs.
		/// </summary>
		public UID02812BM()
		{
			objDefault.UID_CODE = "UID02812B";
		}
		
		/// <summary>
		/// Wires the inherited transaction, live block and logon ID into each helper. Without this
		/// the helpers would query with no transaction.
		/// </summary>
		public void Initialize()
		{
			objDefault.ZZLiveBlock = ZZLiveBlock;
			objDefault.Trans = Trans;
			objDefault.ZZLOGON_ID = ZZLOGON_ID;
			
			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;
			
			_DataPermission.ZZLiveBlock = ZZLiveBlock;
			_DataPermission.Trans = Trans;
			// Computes the data access rights for the detail table once at startup; AddNew
			// computes them again before stamping security codes.
			_DataPermission.TABLE_NAME = "MIRDTLM";
			_DataPermission.ZZLOGON_ID = ZZLOGON_ID;
			_DataPermission.DataAccessRight();
			
			// The document-permission helper gets no logon ID, because each AccessRight call
			// passes ZZLOGON_ID itself.
			_DocsPermission.ZZLiveBlock = ZZLiveBlock;
			_DocsPermission.Trans = Trans;
			
			// Settings need the logon ID so that getBoolean in Retrieves reads the value for this
			// user.
			_Setting.ZZLOGON_ID = ZZLOGON_ID;
			_Setting.Trans = Trans;
		}
		
		/// <summary>
		/// Checks one entity and collects every problem instead of stopping at the first. On
		/// success, each lookup writes the stored canonical values back into the entity, so a later
		/// lookup sees the corrected data.
		/// </summary>
		public UID02812BE Verify(UID02812BE _Entity)
		{
			// MI_DT must not be null here, because calling Trim on a null string throws.
			_Entity.MI_DT = _Entity.MI_DT.Trim();
			
			
			// Required fields only add DataMiss; the reference checks below still run, so the
			// caller gets all errors at once.
			if (Util.IsNullOrEmpty(_Entity.TRANS_WO_DT)) { _Entity.Exceptions.Add(new LogisticException("TRANS_WO_DT", "DataMiss", ""));}
			
			if (Util.IsNullOrEmpty(_Entity.TRANS_QTY)) { _Entity.Exceptions.Add(new LogisticException("TRANS_QTY", "DataMiss", ""));}
			
			// Every lookup follows one pattern: one row by equality, filtered by data permission.
			// Zero rows or an unverified row gives DataNotFd with the entered value; otherwise the
			// stored values replace the entered ones.
			if (!Util.IsNullOrEmpty(_Entity.MI_NO))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(MIRHDTMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("MI_NO", _Entity.MI_NO);
				_DataPermission.TABLE_NAME = "MIRHDTM";
				// TABLE_NAME must be set before AccessCondition, or the permission filter for the
				// previous table would be added to this query.
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("MI_NO","DataNotFd", _Entity.MI_NO));
				}
				else
				{
					MIRHDTMEntity objMIRHDTMEntity = (MIRHDTMEntity)objEntityContainer[0];
				
					if (objMIRHDTMEntity.Verified)
					{
						_Entity.MI_NO                         = objMIRHDTMEntity.MI_NO;
						_Entity.COMP_CODE                     = objMIRHDTMEntity.COMP_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("MI_NO","DataNotFd", _Entity.MI_NO));
					}
				}
			}
			// A verified work order overwrites ITEM_NO with its own item. For example, if
			// TRANS_WO_DT finds a work order for item P-100, the part check below validates P-100,
			// not what the user typed.
			if (!Util.IsNullOrEmpty(_Entity.TRANS_WO_DT))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(WORDTLMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("WO_DT", _Entity.TRANS_WO_DT);
				_DataPermission.TABLE_NAME = "WORDTLM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("TRANS_WO_DT","DataNotFd", _Entity.TRANS_WO_DT));
				}
				else
				{
					WORDTLMEntity objWORDTLMEntity = (WORDTLMEntity)objEntityContainer[0];
				
					if (objWORDTLMEntity.Verified)
					{
						_Entity.TRANS_WO_DT                     = objWORDTLMEntity.WO_DT;
						_Entity.ITEM_NO                        = objWORDTLMEntity.ITEM_NO;
						_Entity.TRANS_WO_NO                     = objWORDTLMEntity.WO_NO;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("TRANS_WO_DT","DataNotFd", _Entity.TRANS_WO_DT));
					}
				}
			}
			// Runs after the work-order block on purpose, so the item it checks may already be the
			// one taken from the work order.
			if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
				_DataPermission.TABLE_NAME = "PARTBLM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("ITEM_NO","DataNotFd", _Entity.ITEM_NO));
				}
				else
				{
					PARTBLMEntity objPARTBLMEntity = (PARTBLMEntity)objEntityContainer[0];
				
					if (objPARTBLMEntity.Verified)
					{
						_Entity.ITEM_NO                        = objPARTBLMEntity.ITEM_NO;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("ITEM_NO","DataNotFd", _Entity.ITEM_NO));
					}
				}
			}
			if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
				_DataPermission.TABLE_NAME = "PARTBLM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("ITEM_NO","DataNotFd", _Entity.ITEM_NO));
				}
				else
				{
					PARTBLMEntity objPARTBLMEntity = (PARTBLMEntity)objEntityContainer[0];

					if (objPARTBLMEntity.Verified)
					{
						_Entity.ITEM_NO                        = objPARTBLMEntity.ITEM_NO;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("ITEM_NO","DataNotFd", _Entity.ITEM_NO));
					}
				}
			}
			// A location is matched on both LOC_CODE and WH_CODE, so the same location code in
			// another warehouse does not pass. WH_CODE is the entity's current value, which may
			// come from Default or from the header.
			if (!Util.IsNullOrEmpty(_Entity.TRANS_UDFX1))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(WHLOCTMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("LOC_CODE", _Entity.TRANS_UDFX1);
				// Both equalities go on the same root condition, so the row has to satisfy the
				// pair.
				objCondition.Equals("WH_CODE", _Entity.WH_CODE);
				_DataPermission.TABLE_NAME = "WHLOCTM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("TRANS_UDFX1","DataNotFd", _Entity.TRANS_UDFX1));
				}
				else
				{
					WHLOCTMEntity objWHLOCTMEntity = (WHLOCTMEntity)objEntityContainer[0];
				
					if (objWHLOCTMEntity.Verified)
					{
						_Entity.TRANS_UDFX1                        = objWHLOCTMEntity.LOC_CODE;
						_Entity.WH_CODE                        = objWHLOCTMEntity.WH_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("TRANS_UDFX1","DataNotFd", _Entity.TRANS_UDFX1));
					}
				}
			}
			// The colour code in TRANS_UDFX3 is checked against COLORTM and replaced by the stored
			// COLOR_CODE when verified.
			if (!Util.IsNullOrEmpty(_Entity.TRANS_UDFX3))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(COLORTMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("COLOR_CODE", _Entity.TRANS_UDFX3);
				_DataPermission.TABLE_NAME = "COLORTM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("TRANS_UDFX3","DataNotFd", _Entity.TRANS_UDFX3));
				}
				else
				{
					COLORTMEntity objCOLORTMEntity = (COLORTMEntity)objEntityContainer[0];
				
					if (objCOLORTMEntity.Verified)
					{
						_Entity.TRANS_UDFX3                        = objCOLORTMEntity.COLOR_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("TRANS_UDFX3","DataNotFd", _Entity.TRANS_UDFX3));
					}
				}
			}
			// The size code in TRANS_UDFX4 is checked against SIZECDM in the same way.
			if (!Util.IsNullOrEmpty(_Entity.TRANS_UDFX4))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(SIZECDMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("SIZE_CODE", _Entity.TRANS_UDFX4);
				_DataPermission.TABLE_NAME = "SIZECDM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("TRANS_UDFX4","DataNotFd", _Entity.TRANS_UDFX4));
				}
				else
				{
					SIZECDMEntity objSIZECDMEntity = (SIZECDMEntity)objEntityContainer[0];
				
					if (objSIZECDMEntity.Verified)
					{
						_Entity.TRANS_UDFX4                        = objSIZECDMEntity.SIZE_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("TRANS_UDFX4","DataNotFd", _Entity.TRANS_UDFX4));
					}
				}
			}
			// Returns the same instance it received, now changed; callers test Exceptions.Count to
			// decide whether to go on.
			return _Entity;
		}

		/// <summary>
		/// Runs the single-entity Verify on each element in input order. An empty list gives an
		/// empty list; a null list throws when foreach starts.
		/// </summary>
		public List<UID02812BE> Verify(List<UID02812BE> _Entitys)
		{ 
			// A new list holds the same entity objects, so the input elements are changed in place
			// as well.
			List<UID02812BE> objContainer = new List<UID02812BE>();
			foreach(UID02812BE p in _Entitys)
			{
				objContainer.Add(Verify(p));
			}
			return objContainer;
		}

		/// <summary>
		/// Runs each field through the configured default for this screen code, then fills related
		/// values from the header, work order and part. Unlike Verify, a missing or unverified
		/// lookup row is silently ignored.
		/// </summary>
		public UID02812BE Default(UID02812BE _Entity)
		{
			// getDefault gets the field name and the current value; whether a value the caller
			// supplied survives is decided inside getDefault.
			_Entity.MI_DT = objDefault.getDefault("MI_DT", _Entity.MI_DT);
			_Entity.COMP_CODE = objDefault.getDefault("COMP_CODE", _Entity.COMP_CODE);
			_Entity.SERIAL_NO = objDefault.getDefault("SERIAL_NO", _Entity.SERIAL_NO);
			_Entity.TRANS_CODE = objDefault.getDefault("TRANS_CODE", _Entity.TRANS_CODE);
			_Entity.WH_CODE = objDefault.getDefault("WH_CODE", _Entity.WH_CODE);
			_Entity.TRANS_DATE = objDefault.getDefault("TRANS_DATE", _Entity.TRANS_DATE);
			_Entity.TRANS_WO_DT = objDefault.getDefault("TRANS_WO_DT", _Entity.TRANS_WO_DT);
			_Entity.TRANS_WO_NO = objDefault.getDefault("TRANS_WO_NO", _Entity.TRANS_WO_NO);
			_Entity.ITEM_NO = objDefault.getDefault("ITEM_NO", _Entity.ITEM_NO);
			_Entity.ITEM_NAME01 = objDefault.getDefault("ITEM_NAME01", _Entity.ITEM_NAME01);
			_Entity.UOM_CODE = objDefault.getDefault("UOM_CODE", _Entity.UOM_CODE);
			_Entity.ITEM_NAME02 = objDefault.getDefault("ITEM_NAME02", _Entity.ITEM_NAME02);
			_Entity.TRANS_UDFX1 = objDefault.getDefault("TRANS_UDFX1", _Entity.TRANS_UDFX1);
			_Entity.TRANS_UDFX3 = objDefault.getDefault("TRANS_UDFX3", _Entity.TRANS_UDFX3);
			_Entity.TRANS_UDFX4 = objDefault.getDefault("TRANS_UDFX4", _Entity.TRANS_UDFX4);
			_Entity.TRANS_QTY = objDefault.getDefault("TRANS_QTY", _Entity.TRANS_QTY);
			_Entity.REFX_NO = objDefault.getDefault("REFX_NO", _Entity.REFX_NO);
			_Entity.TRANS_RMK = objDefault.getDefault("TRANS_RMK", _Entity.TRANS_RMK);
	  
			// Trace of the key that decides whether the header lookup runs.
			ZZTrace.Debug(ZFILE_NAME, "_Entity.MI_NO=" + _Entity.MI_NO);
			
			// The header runs after the defaults, so its COMP_CODE, TRANS_CODE, TRANS_DATE and
			// WH_CODE replace any configured default for those fields.
			if (!Util.IsNullOrEmpty(_Entity.MI_NO))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(MIRHDTMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("MI_NO", _Entity.MI_NO);
				_DataPermission.TABLE_NAME = "MIRHDTM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "MIRHDTM" + objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					MIRHDTMEntity objMIRHDTMEntity = (MIRHDTMEntity)objEntityContainer[0];
					
					if (objMIRHDTMEntity.Verified)
					{
						_Entity.MI_NO                         = objMIRHDTMEntity.MI_NO;
						_Entity.COMP_CODE                     = objMIRHDTMEntity.COMP_CODE;
						_Entity.TRANS_CODE                     = objMIRHDTMEntity.TRANS_CODE;
						_Entity.TRANS_DATE                     = objMIRHDTMEntity.TRANS_DATE;
						_Entity.WH_CODE                     = objMIRHDTMEntity.WH_CODE;
					}
				}
			}

			ZZTrace.Debug(ZFILE_NAME, "_Entity.TRANS_WO_DT=" + _Entity.TRANS_WO_DT);
			
			// The work order is read before the part so that its ITEM_NO drives the part lookup
			// that follows.
			if (!Util.IsNullOrEmpty(_Entity.TRANS_WO_DT))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(WORDTLMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("WO_DT", _Entity.TRANS_WO_DT);
				_DataPermission.TABLE_NAME = "WORDTLM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "WORDTLM" + objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					WORDTLMEntity objWORDTLMEntity = (WORDTLMEntity)objEntityContainer[0];
					
					if (objWORDTLMEntity.Verified)
					{
						_Entity.TRANS_WO_DT                     = objWORDTLMEntity.WO_DT;
						_Entity.ITEM_NO                        = objWORDTLMEntity.ITEM_NO;
						_Entity.TRANS_WO_NO                     = objWORDTLMEntity.WO_NO;
					}
				}
			}

			ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
			
			// A verified part fills the two item names and the unit of measure; these are display
			// values and are never written to MIRDTLM.
			if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
				_DataPermission.TABLE_NAME = "PARTBLM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					PARTBLMEntity objPARTBLMEntity = (PARTBLMEntity)objEntityContainer[0];
					
					if (objPARTBLMEntity.Verified)
					{
						_Entity.ITEM_NO                        = objPARTBLMEntity.ITEM_NO;
						_Entity.ITEM_NAME01                     = objPARTBLMEntity.ITEM_NAME01;
						_Entity.ITEM_NAME02                     = objPARTBLMEntity.ITEM_NAME02;
						_Entity.UOM_CODE                     = objPARTBLMEntity.UOM_CODE;
					}
				}
			}
			return _Entity;
		}

		/// <summary>
		/// Defaults each element in order and returns a new list that holds the same instances.
		/// </summary>
		public List<UID02812BE> Default(List<UID02812BE> _Entitys)
		{ 
			List<UID02812BE> objContainer = new List<UID02812BE>();
			foreach(UID02812BE p in _Entitys)
			{
				objContainer.Add(Default(p));
			}
			return objContainer;
		}

		


		/// <summary>
		/// Runs the screen's grid query, QID02812B, with up to three user filters and returns the
		/// rows in a Wxf on the entity. Each row carries an encoded primary-key string, so a row
		/// chosen in the grid can be tied back to its record.
		/// </summary>
		public UID02812BE Search(XEventArgs objEventArgs, UID02812BE _Entity)
		{
			// Without ACCESS right the entity comes back with NotAccessRight and no query runs.
			if (!_DocsPermission.AccessRight("UID02812B", ZZLOGON_ID, "ACCESS")) 
			{
				_Entity.Exceptions.Add(new LogisticException("UID02812B","NotAccessRight", ""));
				return _Entity;
			}
			// ZZSQLStatement loads the query definition for this screen and exposes it as a
			// ZZQLite builder.
			ZZSQLStatement oZZSQLStatement = new ZZSQLStatement();
			oZZSQLStatement.Trans          = Trans;
			oZZSQLStatement.UID_CODE       = "UID02812B";
			oZZSQLStatement.ZZLiveBlock    = ZZLiveBlock;
			// The row limit is one more than requested. For example, Top 50 allows up to 51 rows,
			// both in the statement and in the reader below.
			oZZSQLStatement.Restrict        = objEventArgs.Top + 1;
			oZZSQLStatement.Process("QID02812B");

			ZZQLite oZZQLite = oZZSQLStatement.oZZQLite;
			// Filter type and value arrive in pairs T1/V1, T2/V2 and T3/V3 from the event data;
			// how an empty pair is treated is left to AddXWhereClause.
			oZZQLite.AddXWhereClause("",objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
			oZZQLite.AddXWhereClause("",objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
			oZZQLite.AddXWhereClause("",objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
			// Make must run after all where clauses are added, because SQLStatement is read from
			// the builder right after.
			oZZQLite.Make();

			QueryRows objQueryRows        = new QueryRows(Trans);
			objQueryRows.CommandText      = oZZQLite.SQLStatement;
			objQueryRows.Top              = objEventArgs.Top + 1;
			objQueryRows.Open();
			
			// The Wxf column layout has to be fully declared, from start through final, before the
			// first AddNew.
			Wxf objWxf                  = new Wxf();
			objWxf.XDeclareStart();
			foreach (AttributeMapping objAttributeMapping in oZZQLite.AttributeMappings)
			{
				objWxf.XDeclare(objAttributeMapping);							
			}
			objWxf.XDeclareFinal();


			// Reused for every column of every row. Each getDefault call reloads its metadata,
			// including PK_COLUMN_BIT.
			ZZCOLUMN objZZCOLUMN = new ZZCOLUMN();
			objZZCOLUMN.Trans = Trans;
			// Column values are read by position i, so the reader's columns must be in the same
			// order as AttributeMappings.
			while (!objQueryRows.EOF) 
			{
				// Reset for each row so that key parts never leak from one row into the next.
				string sPK_DATA = "";
				objWxf.AddNew();
				int i=0;
				foreach (AttributeMapping objAttributeMapping in oZZQLite.AttributeMappings)
				{
					object objValue = objQueryRows[i];
					objWxf[objAttributeMapping.Name] = objValue;
					// Primary-key columns are found from the column metadata of the mapped table,
					// not from the query itself.
					objZZCOLUMN.getDefault(objAttributeMapping.TableName,objAttributeMapping.ColumnName);
					if(objZZCOLUMN.PK_COLUMN_BIT)
					{
						if(sPK_DATA!="") sPK_DATA += "|";
						// Each key column becomes Base64("COLUMN=value"), and the parts are joined
						// with '|'. For example, two key columns give "part1|part2". The Base64
						// alphabet has no '|', so the separator stays unambiguous.
						sPK_DATA += ZZGeneral.Base64Encoder(objAttributeMapping.ColumnName + "=" + objValue);
					}
					i++;
				}
				// The key string is stored with the row before Update commits the row into the
				// Wxf.
				objWxf.PK_DATA = sPK_DATA;
				objWxf.Update();
				objQueryRows.MoveNext();
			}
			// The reader is closed only after the loop has consumed every row.
			objQueryRows.Close();
			_Entity.Wxf = objWxf;
			return _Entity;

		}
		

		/// <summary>
		/// Loads one MIRDTLM record for screen navigation. UDEF_CODE picks the filter and sort on
		/// MI_DT, the first returned row becomes the current record, and the header, work order and
		/// part then fill the related fields.
		/// </summary>
		public UID02812BE Retrieves(XEventArgs objEventArgs,UID02812BE _Entity)
		{
			if (!_DocsPermission.AccessRight("UID02812B", ZZLOGON_ID, "ACCESS")) 
			{
				_Entity.Exceptions.Add(new LogisticException("UID02812B","NotAccessRight", ""));
				return _Entity;
			}

			// A separate query object keeps the main detail query apart from the shared
			// objRetrieveEntity, which the enrichment lookups reuse later.
			CriteriaRetrieve objRetrieveDetail = new CriteriaRetrieve(typeof(MIRDTLMEntity));
			// Top comes from the caller, but only row 0 of the result is ever used.
			objRetrieveDetail.Top = objEventArgs.Top;
			objCondition = objRetrieveDetail.NewCondition();
			// The user setting ZZOrderByAsc, read with the default "YES", decides the base sort
			// direction for MI_DT; every case below is written relative to it.
			Boolean bOrderByAsc = _Setting.getBoolean("ZZOrderByAsc", "YES");
			switch(objEventArgs.UDEF_CODE)
			{
				// First record: natural order with no filter, so row 0 is the lowest MI_DT when
				// sorting ascending.
				case "FIRST":
					objRetrieveDetail.OrderBy("MI_DT", bOrderByAsc);
					break;
				// Last record: the order is reversed, so row 0 is the end of the natural order.
				case "LAST":
					objRetrieveDetail.OrderBy("MI_DT", !bOrderByAsc);
					break;
				// Next record: rows strictly after the key, in natural order. For example,
				// ascending with key D0005 gives MI_DT > D0005, so row 0 is the nearest later
				// record.
				case "NEXT": 
					// An empty P_DATA means the current MI_DT is the key; otherwise P_DATA is used
					// as the starting point instead.
					if (_Entity.P_DATA == "") 
					{
						if (bOrderByAsc)
							objCondition.GreaterThan("MI_DT", _Entity.MI_DT);
						else
							objCondition.LessThan("MI_DT", _Entity.MI_DT);
					}
					else 
					{
						if (bOrderByAsc)
							objCondition.GreaterThan("MI_DT", _Entity.P_DATA);
						else
							objCondition.LessThan("MI_DT", _Entity.P_DATA);
					}
					// The sort must match the comparison direction, or row 0 would be the far end
					// instead of the neighbour.
					objRetrieveDetail.OrderBy("MI_DT", bOrderByAsc);
					break;
				// Previous record: a strict comparison the other way combined with the reversed
				// sort, so row 0 is the nearest earlier record. For example, ascending with key
				// D0005 gives MI_DT < D0005, sorted descending.
				case "PREV":
					if (bOrderByAsc)
						objCondition.LessThan("MI_DT",  _Entity.MI_DT);
					else
						objCondition.GreaterThan("MI_DT",_Entity.MI_DT);
						
					// Without the reversed order, row 0 would be the very first record rather than
					// the one just before.
					objRetrieveDetail.OrderBy("MI_DT", !bOrderByAsc);
					break;
				// No MI_DT filter is applied, so row 0 is the first record in natural order.
				case "CANCEL":
					// Search by ALL
					objRetrieveDetail.OrderBy("MI_DT", bOrderByAsc);
					break;
				// Matches the lookup value against one or more ';'-separated column names taken
				// from the event data.
				case "LOOKUP":
					ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
					ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);

					string sLookupColumnName = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
					string sLookupData = objEventArgs.Data["LOOKUP_DATA"];

					// The appended ';' makes Split always return at least one element, even when
					// the name list has no separator.
					sLookupColumnName += ";";
					string[] arr = sLookupColumnName.Split(';');  
					for(int i =0 ; i < arr.Length; i++) 
					{ 
						string sColumnName = arr[i];
						// When the event data has more than one entry, each column's expression
						// goes into its own sub-condition created from the root; otherwise it goes
						// straight onto the root condition.
						if(objEventArgs.Data.Count>1)
						{
							Condition objNewCondition = objCondition.NewCondition();
							objNewCondition.Expression(sColumnName, sLookupData);
						}
						else
						{
							objCondition.Expression(sColumnName, sLookupData);
						}
					}
					// Lookup results keep the natural MI_DT order, so row 0 is the lowest matching
					// key.
					objRetrieveDetail.OrderBy("MI_DT", bOrderByAsc);
					break;
				// The current tab reloads its own record by exact MI_DT; an empty MI_DT leaves the
				// query unfiltered.
				case "ACTIVETAB":
					if (_Entity.MI_DT != "")
					{
						objCondition.Equals("MI_DT", _Entity.MI_DT);
					}

					objRetrieveDetail.OrderBy("MI_DT", bOrderByAsc);
					break;
				// Unknown codes behave like ACTIVETAB: an exact MI_DT match when one is given,
				// otherwise the whole set in natural order.
				default:
					if (_Entity.MI_DT != "")
					{
						objCondition.Equals("MI_DT", _Entity.MI_DT);
					}

					objRetrieveDetail.OrderBy("MI_DT", bOrderByAsc);
					break;
			}

			// Permission filters are added after the mode-specific conditions, so every navigation
			// mode is restricted the same way.
			_DataPermission.AccessCondition(objCondition);
			
			// A given MI_NO limits navigation to the detail rows of that one header, so First,
			// Next and the other modes move only within it.
			if (!Util.IsNullOrEmpty(_Entity.MI_NO))
			{
				objCondition.Equals("MI_NO", _Entity.MI_NO);
			}
			

			// The typed overload returns MIRDTLMEntity rows directly, so no cast is needed below.
			List<MIRDTLMEntity> objEntitys = Trans.RetrieveEntitys<MIRDTLMEntity>(objRetrieveDetail);

			ZZTrace.Debug(ZFILE_NAME, "...123456...[" + objEntitys.Count);
			// Which empty result counts as an error depends on the mode: NEXT gives DataEOF, PREV
			// gives DataBOF, FIRST and LAST give DataBlank. LOOKUP and ACTIVETAB return the entity
			// unchanged with no error.
			if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE=="NEXT")
			{
				_Entity.Exceptions.Add(new LogisticException("MI_DT", "DataEOF", "DataEOF"));
				return _Entity;
			}
			else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
			{
				_Entity.Exceptions.Add(new LogisticException("MI_DT", "DataBOF", "DataBOF"));
				return _Entity;
			}
			else if (objEntitys.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
			{
				_Entity.Exceptions.Add(new LogisticException("MI_DT", "DataBlank", "DataBlank"));
				return _Entity;
			}
			else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
			{
				// Lookup Empty (Let's go)
			}
			else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
			{
			}
			else if (objEntitys.Count == 0)
			{
			
				// With no rows, only CANCEL marks the entity Verified; any other unlisted code
				// returns it with no status change.
				if(objEventArgs.UDEF_CODE == "CANCEL") 
				{
	                _Entity.DATA_STATUS_CODE = "Verified";
				}
          	}
			else
			{

				// Row 0 is the record chosen by the sort and filter above, for example the nearest
				// neighbour for NEXT or PREV.
				MIRDTLMEntity objMIRDTLMEntity = objEntitys[0];

				ZZTrace.IXLELIN_DEBUG_LOG = true;
				//MIRDTLM Infomation
				_Entity.MI_NO                      = objMIRDTLMEntity.MI_NO;
				// The stored MI_DT replaces the key the caller sent, so the next NEXT or PREV
				// starts from this record.
				_Entity.MI_DT                      = objMIRDTLMEntity.MI_DT;
				_Entity.SERIAL_NO                  = objMIRDTLMEntity.SERIAL_NO;
				_Entity.TRANS_WO_DT                = objMIRDTLMEntity.TRANS_WO_DT;
				_Entity.TRANS_WO_NO                = objMIRDTLMEntity.TRANS_WO_NO;
				_Entity.ITEM_NO                    = objMIRDTLMEntity.ITEM_NO;
				_Entity.TRANS_UDFX1                = objMIRDTLMEntity.TRANS_UDFX1;
				_Entity.TRANS_UDFX3                = objMIRDTLMEntity.TRANS_UDFX3;
				_Entity.TRANS_UDFX4                = objMIRDTLMEntity.TRANS_UDFX4;
				_Entity.TRANS_QTY                  = objMIRDTLMEntity.TRANS_QTY;
				_Entity.REFX_NO                    = objMIRDTLMEntity.REFX_NO;
				_Entity.TRANS_RMK                  = objMIRDTLMEntity.TRANS_RMK;
				// Audit dates are turned into strings through _Convert; ZCHG_DATE can be unset on
				// a row that was never changed.
				_Entity.UZADD_DATE                 = _Convert.ToDateTimeString(objMIRDTLMEntity.ZADD_DATE);
				_Entity.UZADD_USER                 = objMIRDTLMEntity.ZADD_USER;
				_Entity.UZCHG_DATE                 = _Convert.ToDateTimeString(objMIRDTLMEntity.ZCHG_DATE);
				_Entity.UZCHG_USER                 = objMIRDTLMEntity.ZCHG_USER;
				_Entity.USECURITY_CODE1            = objMIRDTLMEntity.ZSECURITY_CODE1;
				_Entity.USECURITY_CODE2            = objMIRDTLMEntity.ZSECURITY_CODE2;
				_Entity.USECURITY_CODE3            = objMIRDTLMEntity.ZSECURITY_CODE3;
				_Entity.USECURITY_CODE4            = objMIRDTLMEntity.ZSECURITY_CODE4;
				_Entity.USECURITY_CODE5            = objMIRDTLMEntity.ZSECURITY_CODE5;
				_Entity.USECURITY_CODE6            = objMIRDTLMEntity.ZSECURITY_CODE6;
				ZZTrace.Debug(ZFILE_NAME, "_Entity.MI_NO=" + _Entity.MI_NO);
				

				// Same enrichment chain as Default. objCondition is reassigned here, which is
				// harmless because the main query has already run.
				if (!Util.IsNullOrEmpty(_Entity.MI_NO))
				{
					objRetrieveEntity = new CriteriaRetrieve(typeof(MIRHDTMEntity));
					objRetrieveEntity.Top = 1;
					// Fresh conditions matter here: reusing the detail query's condition would
					// carry its MI_DT filters into the header lookup.
					objCondition = objRetrieveEntity.NewCondition();
					objCondition.Equals("MI_NO", _Entity.MI_NO);
					_DataPermission.TABLE_NAME = "MIRHDTM";
					_DataPermission.AccessCondition(objCondition);
					objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
					ZZTrace.Debug(ZFILE_NAME, "MIRHDTM" + objEntityContainer.Count);
					if (objEntityContainer.Count > 0)
					{
						MIRHDTMEntity objMIRHDTMEntity = (MIRHDTMEntity)objEntityContainer[0];
						
						if (objMIRHDTMEntity.Verified)
						{
							_Entity.MI_NO                         = objMIRHDTMEntity.MI_NO;
							_Entity.COMP_CODE                     = objMIRHDTMEntity.COMP_CODE;
							_Entity.TRANS_CODE                     = objMIRHDTMEntity.TRANS_CODE;
							_Entity.TRANS_DATE                     = objMIRHDTMEntity.TRANS_DATE;
							_Entity.WH_CODE                     = objMIRHDTMEntity.WH_CODE;
						}
					}
				}

				ZZTrace.Debug(ZFILE_NAME, "_Entity.TRANS_WO_DT=" + _Entity.TRANS_WO_DT);
				
				if (!Util.IsNullOrEmpty(_Entity.TRANS_WO_DT))
				{
					objRetrieveEntity = new CriteriaRetrieve(typeof(WORDTLMEntity));
					objRetrieveEntity.Top = 1;
					objCondition = objRetrieveEntity.NewCondition();
					objCondition.Equals("WO_DT", _Entity.TRANS_WO_DT);
					_DataPermission.TABLE_NAME = "WORDTLM";
					_DataPermission.AccessCondition(objCondition);
					objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
					ZZTrace.Debug(ZFILE_NAME, "WORDTLM" + objEntityContainer.Count);
					if (objEntityContainer.Count > 0)
					{
						WORDTLMEntity objWORDTLMEntity = (WORDTLMEntity)objEntityContainer[0];
						
						if (objWORDTLMEntity.Verified)
						{
							_Entity.TRANS_WO_DT                     = objWORDTLMEntity.WO_DT;
							_Entity.ITEM_NO                        = objWORDTLMEntity.ITEM_NO;
							_Entity.TRANS_WO_NO                     = objWORDTLMEntity.WO_NO;
						}
					}
				}

				ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
				
				if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
				{
					objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
					objRetrieveEntity.Top = 1;
					objCondition = objRetrieveEntity.NewCondition();
					objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
					_DataPermission.TABLE_NAME = "PARTBLM";
					_DataPermission.AccessCondition(objCondition);
					objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
					ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
					if (objEntityContainer.Count > 0)
					{
						PARTBLMEntity objPARTBLMEntity = (PARTBLMEntity)objEntityContainer[0];
						
						if (objPARTBLMEntity.Verified)
						{
							_Entity.ITEM_NO                        = objPARTBLMEntity.ITEM_NO;
							_Entity.ITEM_NAME01                     = objPARTBLMEntity.ITEM_NAME01;
							_Entity.ITEM_NAME02                     = objPARTBLMEntity.ITEM_NAME02;
							_Entity.UOM_CODE                     = objPARTBLMEntity.UOM_CODE;
						}
					}
				}


				// Verified tells the caller that a stored record is now loaded, even if some
				// enrichment lookups found nothing.
				_Entity.DATA_STATUS_CODE = "Verified";
			}


			// Every path, with or without errors, returns the same entity instance.
			return _Entity;

		}  


		/// <summary>
		/// Creates a new MIRDTLM row. It checks the ADDNEW right, runs Verify, and takes MI_DT and
		/// SERIAL_NO from the key generator. It refuses an existing key, stamps audit and security
		/// fields, saves, and then fills the display fields for the returned entity.
		/// </summary>
		public UID02812BE AddNew(UID02812BE _Entity)
		{
			// Without ADDNEW right the entity is returned with NotAddnewRight and nothing else
			// runs.
			if (!_DocsPermission.AccessRight("UID02812B", ZZLOGON_ID, "ADDNEW")) 
			{
				_Entity.Exceptions.Add(new LogisticException("UID02812B","NotAddnewRight", ""));
				return _Entity;
			}
			// Marks the entity with the action being performed; Update and Delete set their own
			// codes the same way.
			_Entity.ATVT_CODE = "ADDNEW";
			
			// Verify collects all reference errors; any one of them stops the insert before a key
			// is generated.
			_Entity = Verify(_Entity);
			
			// Returning here, before ZZHDKeyLib runs, means a rejected entity never uses up a
			// serial.
			if(_Entity.Exceptions.Count>0) return _Entity;

			MIRDTLMEntity objMIRDTLMEntity = new MIRDTLMEntity();

			// The serial is linked to the header MI_NO and the screen prefix, so numbering is kept
			// per header and prefix within MIRDTLM.
			ZZHDKeyLib oZZHDKeyLib = new ZZHDKeyLib();
			oZZHDKeyLib.Trans = Trans;
			oZZHDKeyLib.LNK_COLUMN("MI_NO",_Entity.MI_NO);
			oZZHDKeyLib.LNK_COLUMN_VALUE = _Entity.MI_NO;
			oZZHDKeyLib.PREFIX_CODE = "UID02812B";
			// getSerial fills LAST_NO with the new serial and DT_NO with the new detail key; both
			// are read right after.
			oZZHDKeyLib.getSerial("MIRDTLM");
			int nSERIAL_NO = oZZHDKeyLib.LAST_NO;
			// The generated key replaces any MI_DT the caller sent, so callers cannot choose the
			// detail key.
			_Entity.MI_DT = oZZHDKeyLib.DT_NO;
			
			objMIRDTLMEntity.MI_DT = _Entity.MI_DT;
			
			// Loads by the generated key. Verified being true means a row with that key already
			// exists, so DataExist is added and nothing is saved.
			Trans.RetrieveEntity(objMIRDTLMEntity);
			if (objMIRDTLMEntity.Verified)
			{
				_Entity.Exceptions.Add(new LogisticException("MI_DT","DataExist", _Entity.MI_DT));
				return _Entity;
			}

			// Only the add audit fields are set; ZCHG_DATE and ZCHG_USER keep whatever a new
			// entity starts with.
			objMIRDTLMEntity.ZADD_DATE = System.DateTime.Now;
			objMIRDTLMEntity.ZADD_USER = ZZLOGON_ID;

			// TABLE_NAME has to be reset to the detail table, because Verify's lookups left it
			// pointing at another table. DataAccessRight then recomputes ACCESS_AUTH for MIRDTLM.
			_DataPermission.TABLE_NAME = "MIRDTLM";
			_DataPermission.DataAccessRight();
			// The caller's access values are stamped into the six security codes and the security
			// right of the new row, so later permission filters apply to it.
			objMIRDTLMEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
			objMIRDTLMEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
			objMIRDTLMEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
			objMIRDTLMEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
			objMIRDTLMEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
			objMIRDTLMEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
			objMIRDTLMEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");

			// Audit and security values are copied back so the caller sees what was stored.
			_Entity.UZADD_DATE                 = _Convert.ToDateTimeString(objMIRDTLMEntity.ZADD_DATE);
			_Entity.UZADD_USER                 = objMIRDTLMEntity.ZADD_USER;
			_Entity.UZCHG_DATE                 = _Convert.ToDateTimeString(objMIRDTLMEntity.ZCHG_DATE);
			_Entity.UZCHG_USER                 = objMIRDTLMEntity.ZCHG_USER;
			_Entity.USECURITY_CODE1            = objMIRDTLMEntity.ZSECURITY_CODE1;
			_Entity.USECURITY_CODE2            = objMIRDTLMEntity.ZSECURITY_CODE2;
			_Entity.USECURITY_CODE3            = objMIRDTLMEntity.ZSECURITY_CODE3;
			_Entity.USECURITY_CODE4            = objMIRDTLMEntity.ZSECURITY_CODE4;
			_Entity.USECURITY_CODE5            = objMIRDTLMEntity.ZSECURITY_CODE5;
			_Entity.USECURITY_CODE6            = objMIRDTLMEntity.ZSECURITY_CODE6;

			// The entity's verified values are copied onto the row; SERIAL_NO is copied here and
			// then replaced below by the generated serial.
			objMIRDTLMEntity.MI_NO                      = _Entity.MI_NO;
			objMIRDTLMEntity.MI_DT                      = _Entity.MI_DT;
			objMIRDTLMEntity.SERIAL_NO                  = _Entity.SERIAL_NO;
			objMIRDTLMEntity.TRANS_WO_DT                = _Entity.TRANS_WO_DT;
			objMIRDTLMEntity.TRANS_WO_NO                = _Entity.TRANS_WO_NO;
			objMIRDTLMEntity.ITEM_NO                    = _Entity.ITEM_NO;
			objMIRDTLMEntity.TRANS_UDFX1                = _Entity.TRANS_UDFX1;
			objMIRDTLMEntity.TRANS_UDFX3                = _Entity.TRANS_UDFX3;
			objMIRDTLMEntity.TRANS_UDFX4                = _Entity.TRANS_UDFX4;
			objMIRDTLMEntity.TRANS_QTY                  = _Entity.TRANS_QTY;
			objMIRDTLMEntity.REFX_NO                    = _Entity.REFX_NO;
			objMIRDTLMEntity.TRANS_RMK                  = _Entity.TRANS_RMK;
			// The generated serial wins over any SERIAL_NO from the caller, both on the row and on
			// the returned entity.
			objMIRDTLMEntity.SERIAL_NO                  = nSERIAL_NO;
			_Entity.SERIAL_NO                  = nSERIAL_NO;
			// The row is saved before enrichment, so the header, work-order and part values looked
			// up next change only the returned entity, not the stored row.
			Trans.SaveChanges(objMIRDTLMEntity);

			ZZTrace.Debug(ZFILE_NAME, "_Entity.MI_NO=" + _Entity.MI_NO);
			
			// Same lookup chain as Default, run after the save to fill the display fields of the
			// returned entity.
			if (!Util.IsNullOrEmpty(_Entity.MI_NO))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(MIRHDTMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("MI_NO", _Entity.MI_NO);
				_DataPermission.TABLE_NAME = "MIRHDTM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "MIRHDTM" + objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					MIRHDTMEntity objMIRHDTMEntity = (MIRHDTMEntity)objEntityContainer[0];
					
					if (objMIRHDTMEntity.Verified)
					{
						_Entity.MI_NO                         = objMIRHDTMEntity.MI_NO;
						_Entity.COMP_CODE                     = objMIRHDTMEntity.COMP_CODE;
						_Entity.TRANS_CODE                     = objMIRHDTMEntity.TRANS_CODE;
						_Entity.TRANS_DATE                     = objMIRHDTMEntity.TRANS_DATE;
						_Entity.WH_CODE                     = objMIRHDTMEntity.WH_CODE;
					}
				}
			}

			ZZTrace.Debug(ZFILE_NAME, "_Entity.TRANS_WO_DT=" + _Entity.TRANS_WO_DT);
			
			if (!Util.IsNullOrEmpty(_Entity.TRANS_WO_DT))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(WORDTLMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("WO_DT", _Entity.TRANS_WO_DT);
				_DataPermission.TABLE_NAME = "WORDTLM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "WORDTLM" + objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					WORDTLMEntity objWORDTLMEntity = (WORDTLMEntity)objEntityContainer[0];
					
					if (objWORDTLMEntity.Verified)
					{
						_Entity.TRANS_WO_DT                     = objWORDTLMEntity.WO_DT;
						_Entity.ITEM_NO                        = objWORDTLMEntity.ITEM_NO;
						_Entity.TRANS_WO_NO                     = objWORDTLMEntity.WO_NO;
					}
				}
			}

			ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
			
			if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
				_DataPermission.TABLE_NAME = "PARTBLM";
				_DataPermission.AccessCondition(objCondition);
				objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					PARTBLMEntity objPARTBLMEntity = (PARTBLMEntity)objEntityContainer[0];
					
					if (objPARTBLMEntity.Verified)
					{
						_Entity.ITEM_NO                        = objPARTBLMEntity.ITEM_NO;
						_Entity.ITEM_NAME01                     = objPARTBLMEntity.ITEM_NAME01;
						_Entity.ITEM_NAME02                     = objPARTBLMEntity.ITEM_NAME02;
						_Entity.UOM_CODE                     = objPARTBLMEntity.UOM_CODE;
					}
				}
			}
			
			// Status is set only after a successful save, which lets the caller tell a completed
			// insert from an early return with errors.
			_Entity.DATA_STATUS_CODE = "Verified";
			
			return _Entity;
		}

		
		/// <summary>
		/// Changes an existing MIRDTLM row found by MI_DT. It checks the UPDATE right, requires
		/// MI_DT, runs Verify, and loads the row through the update permission filter before
		/// overwriting its data fields.
		/// </summary>
		public UID02812BE Update(UID02812BE _Entity)
		{
			// Without UPDATE right the entity is returned with NotUpdateRight and nothing else
			// runs.
			if (!_DocsPermission.AccessRight("UID02812B", ZZLOGON_ID, "UPDATE")) 
			{
				_Entity.Exceptions.Add(new LogisticException("UID02812B","NotUpdateRight", ""));
				return _Entity;
			}
			_Entity.ATVT_CODE = "UPDATE";
			
			// A missing key adds DataMiss, but processing goes on into Verify, so the caller also
			// sees any reference errors.
			if (_Entity.MI_DT == "") { _Entity.Exceptions.Add(new LogisticException("MI_DT", "DataMiss", ""));}
			
			_Entity = Verify(_Entity); 
			
			// Any error from the key check or from Verify stops the update here, before the stored
			// row is read.
			if(_Entity.Exceptions.Count>0) return _Entity;
		
			objRetrieveEntity = new CriteriaRetrieve(typeof(MIRDTLMEntity));
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("MI_DT", _Entity.MI_DT);
			// UpdateCondition adds the permission rules for changing rows; a row the user may see
			// but not change is then not found.
			_DataPermission.UpdateCondition(objCondition);
			// No Top is set, so RetrieveEntity decides which single object comes back from the
			// equality match.
			EntityObject objEntityObject = Trans.RetrieveEntity(objRetrieveEntity);


			// A null result and an unverified result both end in DataNotFd without saving
			// anything.
			if (objEntityObject != null)
			{
				MIRDTLMEntity objMIRDTLMEntity   = (MIRDTLMEntity)objEntityObject;
				
				if(objMIRDTLMEntity.Verified)
				{
		
					// Only the change audit fields are set, so the original add date, add user and
					// security codes stay as stored.
					objMIRDTLMEntity.ZCHG_DATE = System.DateTime.Now;
					objMIRDTLMEntity.ZCHG_USER = ZZLOGON_ID;
					
					// Business fields are overwritten from the entity, including MI_NO and
					// SERIAL_NO, which the caller can therefore change.
					objMIRDTLMEntity.MI_NO                      = _Entity.MI_NO;
					objMIRDTLMEntity.MI_DT                      = _Entity.MI_DT;
					objMIRDTLMEntity.SERIAL_NO                  = _Entity.SERIAL_NO;
					objMIRDTLMEntity.TRANS_WO_DT                = _Entity.TRANS_WO_DT;
					objMIRDTLMEntity.TRANS_WO_NO                = _Entity.TRANS_WO_NO;
					objMIRDTLMEntity.ITEM_NO                    = _Entity.ITEM_NO;
					objMIRDTLMEntity.TRANS_UDFX1                = _Entity.TRANS_UDFX1;
					objMIRDTLMEntity.TRANS_UDFX3                = _Entity.TRANS_UDFX3;
					objMIRDTLMEntity.TRANS_UDFX4                = _Entity.TRANS_UDFX4;
					objMIRDTLMEntity.TRANS_QTY                  = _Entity.TRANS_QTY;
					objMIRDTLMEntity.REFX_NO                    = _Entity.REFX_NO;
					objMIRDTLMEntity.TRANS_RMK                  = _Entity.TRANS_RMK;
					// The row is saved before enrichment; the lookups below fill only the returned
					// entity.
					Trans.SaveChanges(objMIRDTLMEntity);
					ZZTrace.Debug(ZFILE_NAME, "_Entity.MI_NO=" + _Entity.MI_NO);
			
					if (!Util.IsNullOrEmpty(_Entity.MI_NO))
					{
						objRetrieveEntity = new CriteriaRetrieve(typeof(MIRHDTMEntity));
						objRetrieveEntity.Top = 1;
						objCondition = objRetrieveEntity.NewCondition();
						objCondition.Equals("MI_NO", _Entity.MI_NO);
						_DataPermission.TABLE_NAME = "MIRHDTM";
						_DataPermission.AccessCondition(objCondition);
						objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
						ZZTrace.Debug(ZFILE_NAME, "MIRHDTM" + objEntityContainer.Count);
						if (objEntityContainer.Count > 0)
						{
							MIRHDTMEntity objMIRHDTMEntity = (MIRHDTMEntity)objEntityContainer[0];
							
							if (objMIRHDTMEntity.Verified)
							{
								_Entity.MI_NO                         = objMIRHDTMEntity.MI_NO;
								_Entity.COMP_CODE                     = objMIRHDTMEntity.COMP_CODE;
								_Entity.TRANS_CODE                     = objMIRHDTMEntity.TRANS_CODE;
								_Entity.TRANS_DATE                     = objMIRHDTMEntity.TRANS_DATE;
								_Entity.WH_CODE                     = objMIRHDTMEntity.WH_CODE;
							}
						}
					}

					ZZTrace.Debug(ZFILE_NAME, "_Entity.TRANS_WO_DT=" + _Entity.TRANS_WO_DT);
					
					if (!Util.IsNullOrEmpty(_Entity.TRANS_WO_DT))
					{
						objRetrieveEntity = new CriteriaRetrieve(typeof(WORDTLMEntity));
						objRetrieveEntity.Top = 1;
						objCondition = objRetrieveEntity.NewCondition();
						objCondition.Equals("WO_DT", _Entity.TRANS_WO_DT);
						_DataPermission.TABLE_NAME = "WORDTLM";
						_DataPermission.AccessCondition(objCondition);
						objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
						ZZTrace.Debug(ZFILE_NAME, "WORDTLM" + objEntityContainer.Count);
						if (objEntityContainer.Count > 0)
						{
							WORDTLMEntity objWORDTLMEntity = (WORDTLMEntity)objEntityContainer[0];
							
							if (objWORDTLMEntity.Verified)
							{
								_Entity.TRANS_WO_DT                     = objWORDTLMEntity.WO_DT;
								_Entity.ITEM_NO                        = objWORDTLMEntity.ITEM_NO;
								_Entity.TRANS_WO_NO                     = objWORDTLMEntity.WO_NO;
							}
						}
					}

					ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
					
					if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
					{
						objRetrieveEntity = new CriteriaRetrieve(typeof(PARTBLMEntity));
						objRetrieveEntity.Top = 1;
						objCondition = objRetrieveEntity.NewCondition();
						objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
						_DataPermission.TABLE_NAME = "PARTBLM";
						_DataPermission.AccessCondition(objCondition);
						objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
						ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
						if (objEntityContainer.Count > 0)
						{
							PARTBLMEntity objPARTBLMEntity = (PARTBLMEntity)objEntityContainer[0];
							
							if (objPARTBLMEntity.Verified)
							{
								_Entity.ITEM_NO                        = objPARTBLMEntity.ITEM_NO;
								_Entity.ITEM_NAME01                     = objPARTBLMEntity.ITEM_NAME01;
								_Entity.ITEM_NAME02                     = objPARTBLMEntity.ITEM_NAME02;
								_Entity.UOM_CODE                     = objPARTBLMEntity.UOM_CODE;
							}
						}
					}
					// Audit and security values are read back from the stored row, so the caller
					// sees the original add information next to the new change stamp.
					_Entity.UZADD_DATE                 = _Convert.ToDateTimeString(objMIRDTLMEntity.ZADD_DATE);
					_Entity.UZADD_USER                 = objMIRDTLMEntity.ZADD_USER;
					_Entity.UZCHG_DATE                 = _Convert.ToDateTimeString(objMIRDTLMEntity.ZCHG_DATE);
					_Entity.UZCHG_USER                 = objMIRDTLMEntity.ZCHG_USER;
					_Entity.USECURITY_CODE1            = objMIRDTLMEntity.ZSECURITY_CODE1;
					_Entity.USECURITY_CODE2            = objMIRDTLMEntity.ZSECURITY_CODE2;
					_Entity.USECURITY_CODE3            = objMIRDTLMEntity.ZSECURITY_CODE3;
					_Entity.USECURITY_CODE4            = objMIRDTLMEntity.ZSECURITY_CODE4;
					_Entity.USECURITY_CODE5            = objMIRDTLMEntity.ZSECURITY_CODE5;
					_Entity.USECURITY_CODE6            = objMIRDTLMEntity.ZSECURITY_CODE6;
					// Verified marks a completed update; every failure path leaves the status
					// unchanged.
					_Entity.DATA_STATUS_CODE = "Verified";
				}
				else
				{
					// The row exists but is not verified, which is reported the same way as no row
					// at all.
					_Entity.Exceptions.Add(new LogisticException("MI_DT","DataNotFd", ""));
				}
			}
			else
			{
				_Entity.Exceptions.Add(new LogisticException("MI_DT","DataNotFd", ""));
			}	
			
			return _Entity;
		}
		
		/// <summary>
		/// Removes one MIRDTLM row by MI_DT, after the DELETE right check and the delete permission
		/// filter. Verify is not run, because the row's references do not matter when it is being
		/// removed.
		/// </summary>
		public UID02812BE Delete(UID02812BE _Entity)
		{
			// Without DELETE right the entity is returned with NotDeleteRight and nothing else
			// runs.
			if (!_DocsPermission.AccessRight("UID02812B", ZZLOGON_ID, "DELETE")) 
			{
				_Entity.Exceptions.Add(new LogisticException("UID02812B","NotDeleteRight", ""));
				return _Entity;
			}
			_Entity.ATVT_CODE = "DELETE";
			
			// Unlike Update, a missing key returns at once, because there is nothing else to
			// check.
			if (_Entity.MI_DT == "") 
			{ 
				_Entity.Exceptions.Add(new LogisticException("MI_DT", "DataMiss", ""));
				return _Entity;
			}
			
			objRetrieveEntity = new CriteriaRetrieve(typeof(MIRDTLMEntity));
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("MI_DT", _Entity.MI_DT);
			// DeleteCondition adds the rules for which rows this user may delete; a row outside
			// them counts as not found.
			_DataPermission.DeleteCondition(objCondition);
			EntityObject objEntityObject = Trans.RetrieveEntity(objRetrieveEntity);


			// A null result gives DataNotFd; a found but unverified object gives the same error
			// and returns early.
			if (objEntityObject != null) 
			{
				if(objEntityObject.Verified)
				{
					// The object is removed through the shared Trans; when the change is committed
					// is up to the transaction.
					Trans.DeleteEntity(objEntityObject);
				}
				else
				{
					_Entity.Exceptions.Add(new LogisticException("MI_DT","DataNotFd", ""));
					return _Entity;
				}
			}
			else
			{
				_Entity.Exceptions.Add(new LogisticException("MI_DT","DataNotFd", ""));
			}	
			
			// On success the entity comes back with no errors and no status change; callers detect
			// success by an empty Exceptions list.
			return _Entity;
		}
		
		

		/// <summary>
		/// Hook for screen-specific actions; cMethod is ignored and the entity is returned
		/// untouched.
		/// </summary>
		public UID02812BE UserDefine(XEventArgs cMethod, UID02812BE _Entity)
		{
			return _Entity;
		}

	}
}
