    /*
     * Manages quotation header records keyed by CQT_NO in CQTHDTM for screen UID02801A. It checks
     * input codes against their master tables, fills defaults, and lists records as a grid. It
     * also steps through records one at a time and inserts, updates and deletes them. Initialize
     * must run first: it copies the base class's Trans, ZZLiveBlock and ZZLOGON_ID into the helper
     * objects. Verify gathers missing and unknown codes into the entity's Exceptions, and AddNew
     * and Update stop when any were gathered. Lookups reuse the shared query fields and the one
     * _DataPermission, whose TABLE_NAME each lookup overwrites, so a later call sees the table
     * left by an earlier one.
     */
    using System;
    using System.IO;
    using System.Data;
    using System.Web;
    using System.Collections.Generic;
    using System.Reflection;

    using Ixlelin;
    using Ixlelin.Framework;
    using Ixlelin.Framework.Util;
    using Ixlelin.Framework.Business;
    using Ixlelin.Entity;
    using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Each public method checks and fills the same entity it was given, except the list overloads,
	/// which return a new list of the same entities.
	/// </summary>
	public class UID02801AM : BLogic
	{
		/// <summary>
		/// Tag passed to every ZZTrace.Debug call in this class, so the trace lines can be told
		/// apart by source.
		/// </summary>
		private const string ZFILE_NAME = "UID02801AM";
		private const string IXLELIN_EDITION = "MIN";

		/// <summary>
		/// Query builder, result list and condition shared by most lookups; each lookup replaces
		/// all three, so none of them keeps a value from one lookup to the next.
		/// </summary>
		private CriteriaRetrieve					objRetrieveEntity;
		private List<EntityObject>						objEntityContainer;
		private Condition							objCondition;

		/// <summary>
		/// Gets the screen code in the constructor and the transaction and logon in Initialize;
		/// Default reads one value per field from it.
		/// </summary>
		private ZZDefault							objDefault = new ZZDefault();
		/// <summary>
		/// Adds data-rights filters to query conditions; the rules it applies are those of the
		/// table held in TABLE_NAME at the moment of the call.
		/// </summary>
		private ZZDataPermission					_DataPermission = new ZZDataPermission();
		/// <summary>
		/// Screen-level rights check; the logon id is passed on each AccessRight call rather than
		/// stored on it.
		/// </summary>
		private ZZDocsPermission					_DocsPermission = new ZZDocsPermission();
		/// <summary>
		/// Supplies the ZZOrderByAsc setting that decides the sort direction Retrieves uses for
		/// paging.
		/// </summary>
		private ZZSetting							_Setting = new ZZSetting();
		/// <summary>
		/// Formats the stored audit timestamps into the string fields sent back on the entity.
		/// </summary>
		private XConvert							_Convert = new XConvert();

		/// <summary>
		/// Only the screen code can be set here; the transaction and logon come from the base class
		/// and are copied in by Initialize.
		/// </summary>
		public UID02801AM()
		{
			objDefault.UID_CODE = "UID02801A";
		}

		/// <summary>
		/// Call after the base properties are set and before any other method; otherwise the
		/// helpers run with no transaction or logon.
		/// </summary>
		public void Initialize()
		{
			objDefault.ZZLiveBlock				= this.ZZLiveBlock;
			objDefault.Trans						= this.Trans;
			objDefault.ZZLOGON_ID					= this.ZZLOGON_ID;

			_Convert.ZZLiveBlock					= this.ZZLiveBlock;
			_Convert.Trans							= this.Trans;

			_DataPermission.ZZLiveBlock			= this.ZZLiveBlock;
			_DataPermission.Trans					= this.Trans;
			// Header-table data rights are loaded up front. Verify and the lookups later point
			// TABLE_NAME at other tables, so AddNew and Update set it back to CQTHDTM before
			// reading the security codes or the update rule.
			_DataPermission.TABLE_NAME			= "CQTHDTM";
			_DataPermission.ZZLOGON_ID				= this.ZZLOGON_ID;			
			// Loads ACCESS_AUTH for the table named above; AddNew runs this again after resetting
			// TABLE_NAME, so that the security codes it stamps come from the header table's rules.
			_DataPermission.DataAccessRight();

			_DocsPermission.ZZLiveBlock			= this.ZZLiveBlock;
			_DocsPermission.Trans					= this.Trans;

			_Setting.ZZLOGON_ID						= this.ZZLOGON_ID;
			_Setting.Trans							= this.Trans;
		}

		/// <summary>
		/// Verifies in two passes: required fields first, then a lookup for each code present.
		/// Errors are added to Exceptions, so the caller sees every bad field at once. CQT_NO must
		/// not be null, because Trim is called on it.
		/// </summary>
		public UID02801AE Verify(UID02801AE _Entity)
		{
			_Entity.CQT_NO					= _Entity.CQT_NO.Trim();

			// Each required field that is null or empty adds a DataMiss error and checking goes
			// on; CQT_REQ_DATE and XCHG_RATE are only checked for presence and get no lookup.
			if (_Entity.ODTP_CODE.IsNullOrEmpty())
			{
				_Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataMiss"));
			}//-- if(_Entity.ODTP_CODE == "")
			if (_Entity.COMP_CODE.IsNullOrEmpty())
			{
				_Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataMiss"));
			}//-- if(_Entity.COMP_CODE == "")
			if (_Entity.SALES_CODE.IsNullOrEmpty())
			{
				_Entity.Exceptions.Add(new LogisticException("SALES_CODE", "DataMiss"));
			}//-- if(_Entity.SALES_CODE == "")
			if (_Entity.CUS_CODE.IsNullOrEmpty())
			{
				_Entity.Exceptions.Add(new LogisticException("CUS_CODE", "DataMiss"));
			}//-- if(_Entity.CUS_CODE == "")
			if (_Entity.PAY_CODE.IsNullOrEmpty())
			{
				_Entity.Exceptions.Add(new LogisticException("PAY_CODE", "DataMiss"));
			}//-- if(_Entity.PAY_CODE == "")
			if (_Entity.CQT_REQ_DATE.IsNullOrEmpty())
			{
				_Entity.Exceptions.Add(new LogisticException("CQT_REQ_DATE", "DataMiss"));
			}//-- if(_Entity.CQT_REQ_DATE == "")
			if (_Entity.CCY_CODE.IsNullOrEmpty())
			{
				_Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataMiss"));
			}//-- if(_Entity.CCY_CODE == "")
			if (_Entity.PTERM_CODE.IsNullOrEmpty())
			{
				_Entity.Exceptions.Add(new LogisticException("PTERM_CODE", "DataMiss"));
			}//-- if(_Entity.PTERM_CODE == "")
			if (_Entity.XCHG_RATE.IsNullOrEmpty())
			{
				_Entity.Exceptions.Add(new LogisticException("XCHG_RATE", "DataMiss"));
			}//-- if(_Entity.XCHG_RATE == "")
			if (_Entity.SVIA_CODE.IsNullOrEmpty())
			{
				_Entity.Exceptions.Add(new LogisticException("SVIA_CODE", "DataMiss"));
			}//-- if(_Entity.SVIA_CODE == "")
			if (_Entity.DELY_CODE.IsNullOrEmpty())
			{
				_Entity.Exceptions.Add(new LogisticException("DELY_CODE", "DataMiss"));
			}//-- if(_Entity.DELY_CODE == "")
			// Each lookup follows one pattern: take one row, match the key, then add the
			// data-rights filter for that master table. No row, or a row that is not Verified,
			// gives DataNotFd with the input value; otherwise the input is replaced by the value
			// stored in the master.
			if (!_Entity.ODTP_CODE.IsNullOrEmpty())
			{
				objRetrieveEntity					= new CriteriaRetrieve(typeof(ZUODTPTMEntity));
				objRetrieveEntity.Top				= 1;
				objCondition						= objRetrieveEntity.NewCondition();
				// Only order types of class CQ are accepted; AddNew passes the same class to the
				// key generator.
				objCondition.Equals("ODTP_CLASS_CODE", "CQ");
				objCondition.Equals("ODTP_CODE", _Entity.ODTP_CODE);
				// TABLE_NAME is left pointing at the last master looked up once Verify returns,
				// and later AccessCondition calls use that table's rules.
				_DataPermission.TABLE_NAME			= "ZUODTPTM";
				_DataPermission.AccessCondition(objCondition);

				objEntityContainer					= Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd", _Entity.ODTP_CODE));
				}
				else
				{
					// Only the first row is used, since the query asks for at most one.
					ZUODTPTMEntity objZUODTPTMEntity		= (ZUODTPTMEntity)objEntityContainer[0];

					if (objZUODTPTMEntity.Verified)
					{
						_Entity.ODTP_CODE		            = objZUODTPTMEntity.ODTP_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("ODTP_CODE", "DataNotFd", _Entity.ODTP_CODE));
					}//-- if(objZUODTPTMEntity.Verified)
				}//-- if(objEntityContainer.Count == 0)
			}//-- if(_Entity.ODTP_CODE != "")
			if (!_Entity.COMP_CODE.IsNullOrEmpty())
			{
				objRetrieveEntity					= new CriteriaRetrieve(typeof(ZNCOMPTMEntity));
				objRetrieveEntity.Top				= 1;
				objCondition						= objRetrieveEntity.NewCondition();
				objCondition.Equals("COMP_CODE", _Entity.COMP_CODE);
				_DataPermission.TABLE_NAME			= "ZNCOMPTM";
				_DataPermission.AccessCondition(objCondition);

				objEntityContainer					= Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
				}
				else
				{
					ZNCOMPTMEntity objZNCOMPTMEntity		= (ZNCOMPTMEntity)objEntityContainer[0];

					if (objZNCOMPTMEntity.Verified)
					{
						_Entity.COMP_CODE		            = objZNCOMPTMEntity.COMP_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("COMP_CODE", "DataNotFd", _Entity.COMP_CODE));
					}//-- if(objZNCOMPTMEntity.Verified)
				}//-- if(objEntityContainer.Count == 0)
			}//-- if(_Entity.COMP_CODE != "")
			if (!_Entity.SALES_CODE.IsNullOrEmpty())
			{
				objRetrieveEntity					= new CriteriaRetrieve(typeof(SALESTMEntity));
				objRetrieveEntity.Top				= 1;
				objCondition						= objRetrieveEntity.NewCondition();
				objCondition.Equals("SALES_CODE", _Entity.SALES_CODE);
				_DataPermission.TABLE_NAME			= "SALESTM";
				_DataPermission.AccessCondition(objCondition);

				objEntityContainer					= Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("SALES_CODE", "DataNotFd", _Entity.SALES_CODE));
				}
				else
				{
					SALESTMEntity objSALESTMEntity		= (SALESTMEntity)objEntityContainer[0];

					if (objSALESTMEntity.Verified)
					{
						_Entity.SALES_CODE		            = objSALESTMEntity.SALES_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("SALES_CODE", "DataNotFd", _Entity.SALES_CODE));
					}//-- if(objSALESTMEntity.Verified)
				}//-- if(objEntityContainer.Count == 0)
			}//-- if(_Entity.SALES_CODE != "")
			if (!_Entity.CUS_CODE.IsNullOrEmpty())
			{
				objRetrieveEntity					= new CriteriaRetrieve(typeof(BPNRTBMEntity));
				objRetrieveEntity.Top				= 1;
				objCondition						= objRetrieveEntity.NewCondition();
				// The customer code is matched against BPN_CODE in the partner master, and the
				// stored BPN_CODE is written back into CUS_CODE.
				objCondition.Equals("BPN_CODE", _Entity.CUS_CODE);
				_DataPermission.TABLE_NAME			= "BPNRTBM";
				_DataPermission.AccessCondition(objCondition);

				objEntityContainer					= Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("CUS_CODE", "DataNotFd", _Entity.CUS_CODE));
				}
				else
				{
					BPNRTBMEntity objBPNRTBMEntity		= (BPNRTBMEntity)objEntityContainer[0];

					if (objBPNRTBMEntity.Verified)
					{
						_Entity.CUS_CODE		            = objBPNRTBMEntity.BPN_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("CUS_CODE", "DataNotFd", _Entity.CUS_CODE));
					}//-- if(objBPNRTBMEntity.Verified)
				}//-- if(objEntityContainer.Count == 0)
			}//-- if(_Entity.CUS_CODE != "")
			if (!_Entity.PAY_CODE.IsNullOrEmpty())
			{
				objRetrieveEntity					= new CriteriaRetrieve(typeof(PMTCDTMEntity));
				objRetrieveEntity.Top				= 1;
				objCondition						= objRetrieveEntity.NewCondition();
				// The payment code is matched against PMT_CODE, and the stored PMT_CODE is written
				// back into PAY_CODE.
				objCondition.Equals("PMT_CODE", _Entity.PAY_CODE);
				_DataPermission.TABLE_NAME			= "PMTCDTM";
				_DataPermission.AccessCondition(objCondition);

				objEntityContainer					= Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("PAY_CODE", "DataNotFd", _Entity.PAY_CODE));
				}
				else
				{
					PMTCDTMEntity objPMTCDTMEntity		= (PMTCDTMEntity)objEntityContainer[0];

					if (objPMTCDTMEntity.Verified)
					{
						_Entity.PAY_CODE		            = objPMTCDTMEntity.PMT_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("PAY_CODE", "DataNotFd", _Entity.PAY_CODE));
					}//-- if(objPMTCDTMEntity.Verified)
				}//-- if(objEntityContainer.Count == 0)
			}//-- if(_Entity.PAY_CODE != "")
			if (!_Entity.CCY_CODE.IsNullOrEmpty())
			{
				objRetrieveEntity					= new CriteriaRetrieve(typeof(CCYRTBMEntity));
				objRetrieveEntity.Top				= 1;
				objCondition						= objRetrieveEntity.NewCondition();
				objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
				_DataPermission.TABLE_NAME			= "CCYRTBM";
				_DataPermission.AccessCondition(objCondition);

				objEntityContainer					= Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataNotFd", _Entity.CCY_CODE));
				}
				else
				{
					CCYRTBMEntity objCCYRTBMEntity		= (CCYRTBMEntity)objEntityContainer[0];

					if (objCCYRTBMEntity.Verified)
					{
						_Entity.CCY_CODE		            = objCCYRTBMEntity.CCY_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("CCY_CODE", "DataNotFd", _Entity.CCY_CODE));
					}//-- if(objCCYRTBMEntity.Verified)
				}//-- if(objEntityContainer.Count == 0)
			}//-- if(_Entity.CCY_CODE != "")
			if (!_Entity.PTERM_CODE.IsNullOrEmpty())
			{
				objRetrieveEntity					= new CriteriaRetrieve(typeof(PTERMTMEntity));
				objRetrieveEntity.Top				= 1;
				objCondition						= objRetrieveEntity.NewCondition();
				objCondition.Equals("PTERM_CODE", _Entity.PTERM_CODE);
				_DataPermission.TABLE_NAME			= "PTERMTM";
				_DataPermission.AccessCondition(objCondition);

				objEntityContainer					= Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("PTERM_CODE", "DataNotFd", _Entity.PTERM_CODE));
				}
				else
				{
					PTERMTMEntity objPTERMTMEntity		= (PTERMTMEntity)objEntityContainer[0];

					if (objPTERMTMEntity.Verified)
					{
						_Entity.PTERM_CODE		            = objPTERMTMEntity.PTERM_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("PTERM_CODE", "DataNotFd", _Entity.PTERM_CODE));
					}//-- if(objPTERMTMEntity.Verified)
				}//-- if(objEntityContainer.Count == 0)
			}//-- if(_Entity.PTERM_CODE != "")
			if (!_Entity.SVIA_CODE.IsNullOrEmpty())
			{
				objRetrieveEntity					= new CriteriaRetrieve(typeof(SVIATBMEntity));
				objRetrieveEntity.Top				= 1;
				objCondition						= objRetrieveEntity.NewCondition();
				objCondition.Equals("SVIA_CODE", _Entity.SVIA_CODE);
				_DataPermission.TABLE_NAME			= "SVIATBM";
				_DataPermission.AccessCondition(objCondition);

				objEntityContainer					= Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("SVIA_CODE", "DataNotFd", _Entity.SVIA_CODE));
				}
				else
				{
					SVIATBMEntity objSVIATBMEntity		= (SVIATBMEntity)objEntityContainer[0];

					if (objSVIATBMEntity.Verified)
					{
						_Entity.SVIA_CODE		            = objSVIATBMEntity.SVIA_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("SVIA_CODE", "DataNotFd", _Entity.SVIA_CODE));
					}//-- if(objSVIATBMEntity.Verified)
				}//-- if(objEntityContainer.Count == 0)
			}//-- if(_Entity.SVIA_CODE != "")
			if (!_Entity.DELY_CODE.IsNullOrEmpty())
			{
				objRetrieveEntity					= new CriteriaRetrieve(typeof(DELYTBMEntity));
				objRetrieveEntity.Top				= 1;
				objCondition						= objRetrieveEntity.NewCondition();
				objCondition.Equals("DELY_CODE", _Entity.DELY_CODE);
				_DataPermission.TABLE_NAME			= "DELYTBM";
				_DataPermission.AccessCondition(objCondition);

				objEntityContainer					= Trans.RetrieveEntitys(objRetrieveEntity);
				if (objEntityContainer.Count == 0)
				{
					_Entity.Exceptions.Add(new LogisticException("DELY_CODE", "DataNotFd", _Entity.DELY_CODE));
				}
				else
				{
					DELYTBMEntity objDELYTBMEntity		= (DELYTBMEntity)objEntityContainer[0];

					if (objDELYTBMEntity.Verified)
					{
						_Entity.DELY_CODE		            = objDELYTBMEntity.DELY_CODE;
					}
					else
					{
						_Entity.Exceptions.Add(new LogisticException("DELY_CODE", "DataNotFd", _Entity.DELY_CODE));
					}//-- if(objDELYTBMEntity.Verified)
				}//-- if(objEntityContainer.Count == 0)
			}//-- if(_Entity.DELY_CODE != "")
			// For any activity other than ADDNEW, the header must already exist, and a header with
			// ODTP_STATUS "A" is rejected. These two cases throw instead of adding to Exceptions,
			// so errors gathered above are not returned to the caller.
			if (_Entity.ATVT_CODE != "ADDNEW")
			{
				// A local builder is used here, so the shared objRetrieveEntity keeps the last
				// master lookup; objCondition is still replaced. This read adds no data-rights
				// filter.
				CriteriaRetrieve objRetrieveEntity2				        = new CriteriaRetrieve(typeof(CQTHDTMEntity));
				objCondition					                        = objRetrieveEntity2.NewCondition();
				objCondition.Equals("CQT_NO", _Entity.CQT_NO);

				EntityObject objEntityObject					        = Trans.RetrieveEntity(objRetrieveEntity2);
				if (objEntityObject != null)
				{
					CQTHDTMEntity objCQTHDTMEntity	                =   (CQTHDTMEntity)objEntityObject;
					if (objCQTHDTMEntity.ODTP_STATUS == "A")
					{
						throw new LogisticException("CQT_NO", "Posted", _Entity.CQT_NO);
					}
				}
				else
				{
					throw new LogisticException("CQT_NO", "DataNotFd", _Entity.CQT_NO);
				}
			}

			return _Entity;
		}
        /// <summary>
        /// Verifies each entity in input order; an exception thrown by one entity ends the loop,
        /// and the partly built list is lost.
        /// </summary>
        public List<UID02801AE> Verify(List<UID02801AE> _Entitys)
		{
			List<UID02801AE> tempEntitys = new List<UID02801AE>();
			foreach(UID02801AE _Entity in _Entitys)
			{
			    tempEntitys.Add(Verify(_Entity));
			}//-- foreach(_Entity)
			return tempEntitys;
		}

		/// <summary>
		/// Replaces every listed field through objDefault.getDefault, passing the field's current
		/// value, then fills the customer name and exchange rate from their masters.
		/// </summary>
		public UID02801AE Default(UID02801AE _Entity)
		{
			_Entity.CQT_NO					= objDefault.getDefault("CQT_NO", _Entity.CQT_NO);
			_Entity.ODTP_XREV				= objDefault.getDefault("ODTP_XREV", _Entity.ODTP_XREV);
			_Entity.ODTP_STATUS				= objDefault.getDefault("ODTP_STATUS", _Entity.ODTP_STATUS);
			_Entity.ODTP_CODE				= objDefault.getDefault("ODTP_CODE", _Entity.ODTP_CODE);
			_Entity.COMP_CODE				= objDefault.getDefault("COMP_CODE", _Entity.COMP_CODE);
			_Entity.SALES_CODE				= objDefault.getDefault("SALES_CODE", _Entity.SALES_CODE);
			_Entity.CUS_CODE				= objDefault.getDefault("CUS_CODE", _Entity.CUS_CODE);
			_Entity.BPN_NAME01				= objDefault.getDefault("BPN_NAME01", _Entity.BPN_NAME01);
			_Entity.PAY_CODE				= objDefault.getDefault("PAY_CODE", _Entity.PAY_CODE);
			_Entity.CQT_REQ_DATE			= objDefault.getDefault("CQT_REQ_DATE", _Entity.CQT_REQ_DATE);
			_Entity.CCY_CODE				= objDefault.getDefault("CCY_CODE", _Entity.CCY_CODE);
			_Entity.PTERM_CODE				= objDefault.getDefault("PTERM_CODE", _Entity.PTERM_CODE);
			_Entity.EXPIRY_DATE				= objDefault.getDefault("EXPIRY_DATE", _Entity.EXPIRY_DATE);
			_Entity.XCHG_RATE				= objDefault.getDefault("XCHG_RATE", _Entity.XCHG_RATE);
			_Entity.SVIA_CODE				= objDefault.getDefault("SVIA_CODE", _Entity.SVIA_CODE);
			_Entity.DELY_CODE				= objDefault.getDefault("DELY_CODE", _Entity.DELY_CODE);
			_Entity.CQT_ODTP_RMKS			= objDefault.getDefault("CQT_ODTP_RMKS", _Entity.CQT_ODTP_RMKS);
			

			ZZTrace.Debug(ZFILE_NAME, "_Entity.CUS_CODE=" + _Entity.CUS_CODE);
			// When the customer is not found or not Verified, CUS_CODE and BPN_NAME01 are left as
			// they are and no error is added, unlike in Verify.
			if(_Entity.CUS_CODE.IsNullOrEmpty() == false)
			{
				objRetrieveEntity				= new CriteriaRetrieve(typeof(BPNRTBMEntity));
				objRetrieveEntity.Top			= 1;
				objCondition					= objRetrieveEntity.NewCondition();
				objCondition.Equals("BPN_CODE", _Entity.CUS_CODE);
				_DataPermission.TABLE_NAME		= "BPNRTBM";
				_DataPermission.AccessCondition(objCondition);

				objEntityContainer				= Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "BPNRTBM" + objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					BPNRTBMEntity objBPNRTBMEntity		= (BPNRTBMEntity)objEntityContainer[0];

					if (objBPNRTBMEntity.Verified)
					{
						_Entity.CUS_CODE			    	= objBPNRTBMEntity.BPN_CODE;
						_Entity.BPN_NAME01				= objBPNRTBMEntity.BPN_NAME01;
					}
					else
					{
					}//-- if(objBPNRTBMEntity.Verified)
				}
				else
				{
				}//-- if(objEntityContainer.Count > 0)
			}//-- if(_Entity.CUS_CODE != "")
			
			ZZTrace.Debug(ZFILE_NAME, "_Entity.CCY_CODE=" + _Entity.CCY_CODE);
			if(_Entity.CCY_CODE.IsNullOrEmpty() == false)
			{
				objRetrieveEntity				= new CriteriaRetrieve(typeof(CCYRTBMEntity));
				objRetrieveEntity.Top			= 1;
				objCondition					= objRetrieveEntity.NewCondition();
				objCondition.Equals("CCY_CODE", _Entity.CCY_CODE);
				_DataPermission.TABLE_NAME		= "CCYRTBM";
				_DataPermission.AccessCondition(objCondition);

				objEntityContainer				= Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "CCYRTBM" + objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					CCYRTBMEntity objCCYRTBMEntity		= (CCYRTBMEntity)objEntityContainer[0];

					// A found, Verified currency overwrites XCHG_RATE with the master's rate,
					// whatever getDefault returned for it a few lines above.
					if (objCCYRTBMEntity.Verified)
					{
						_Entity.CCY_CODE			    	= objCCYRTBMEntity.CCY_CODE;
						_Entity.XCHG_RATE				= objCCYRTBMEntity.XCHG_RATE;
					}
					else
					{
					}//-- if(objCCYRTBMEntity.Verified)
				}
				else
				{
				}//-- if(objEntityContainer.Count > 0)
			}//-- if(_Entity.CCY_CODE != "")

			return _Entity;
		}
		/// <summary>
		/// Applies Default to each entity in order and returns a new list holding the same entity
		/// objects.
		/// </summary>
		public List<UID02801AE> Default(List<UID02801AE> _Entitys)
		{
			List<UID02801AE> tempEntitys = new List<UID02801AE>();
			foreach(UID02801AE _Entity in _Entitys)
			{
			    tempEntitys.Add(Default(_Entity));
			}//-- foreach(_Entity)

			return tempEntitys;
		}

		/// <summary>
		/// Builds a grid of header rows from the query definition QID02801A, narrowed by up to
		/// three filter pairs from the event data, and stores it on the entity's Wxf.
		/// </summary>
		public UID02801AE Search(XEventArgs objEventArgs, UID02801AE _Entity)
		{
			// Without ACCESS right, only a NotAccessRight error comes back and no grid is set.
			if (_DocsPermission.AccessRight("UID02801A", ZZLOGON_ID, "ACCESS") == false)
			{
				_Entity.Exceptions.Add(new LogisticException("UID02801A", "NotAccessRight"));
				return _Entity;
			}//-- if(_DocsPermission.AccessRight() == false)

			ZZSQLStatement objZZSQLStatement	= new ZZSQLStatement();
			objZZSQLStatement.Trans				= Trans;
			objZZSQLStatement.UID_CODE			= "UID02801A";
			objZZSQLStatement.ZZLiveBlock		= ZZLiveBlock;
			// The limit is one row above the requested count: Top 50 gives Restrict 51.
			objZZSQLStatement.Restrict			= objEventArgs.Top + 1;
			objZZSQLStatement.Process("QID02801A");
			ZZQLite oZZQLite					= objZZSQLStatement.oZZQLite;

			// Filter types T1 to T3 are paired with values V1 to V3 from the request.
			oZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
			oZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
			oZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
			// Make must follow all AddXWhereClause calls, since it is what fills SQLStatement,
			// which is read next.
			oZZQLite.Make();

			QueryRows objQueryRows				= new QueryRows(Trans);
			objQueryRows.CommandText			= oZZQLite.SQLStatement;
			// The reader reads up to the statement's limit, the extra row included.
			objQueryRows.Top					= objZZSQLStatement.Restrict;
			objQueryRows.Open();
			
			// Columns are declared from the query's attribute mappings, between XDeclareStart and
			// XDeclareFinal, before any row is added.
			Wxf objWxf							= new Wxf();
			objWxf.XDeclareStart();
			foreach(AttributeMapping objAttributeMapping in oZZQLite.AttributeMappings)
			{
				objWxf.XDeclare(objAttributeMapping);
			}//-- foreach(AttributeMapping objAttributeMapping in oZZQLite.AttributeMappings)
			objWxf.XDeclareFinal();


			ZZCOLUMN objZZCOLUMN						= new ZZCOLUMN();
			objZZCOLUMN.Trans							= Trans;

			// Each reader row becomes one grid row. nColumn indexes the reader by position while
			// the loop walks the mappings, so the select list order must match AttributeMappings
			// order.
			while (!objQueryRows.EOF)
			{
				string objPK_DATA						= "";

				objWxf.AddNew();

				int nColumn								= 0;
				foreach(AttributeMapping objAttributeMapping in oZZQLite.AttributeMappings)
				{
					object objX						    =  objQueryRows[nColumn];

					objWxf[objAttributeMapping.Name]	=  objX;

					// Column metadata is loaded for each mapped column; only primary-key columns
					// add to PK_DATA.
					objZZCOLUMN.getDefault(objAttributeMapping.TableName, objAttributeMapping.ColumnName);
					if (objZZCOLUMN.PK_COLUMN_BIT == true)
					{
						// The "|" goes only between parts, so a single key column yields one
						// encoded part with no separator.
						if (objPK_DATA != "")
						{
							objPK_DATA				    += "|";
						}
						// Each key part is Base64 of "column=value": a key CQT_NO with value Q1
						// encodes "CQT_NO=Q1", and a null value encodes "CQT_NO=" because string
						// concatenation turns null into empty.
						objPK_DATA					    += ZZGeneral.Base64Encoder(objAttributeMapping.ColumnName + "=" + objX);
					}//-- if (objZZCOLUMN.PK_COLUMN_BIT == true)
					nColumn++;
				}//-- foreach(AttributeMapping objAttributeMapping in oZZQLite.AttributeMappings)

				objWxf.PK_DATA							= objPK_DATA;
				// Update commits the row built since AddNew, including its PK_DATA, before the
				// reader advances.
				objWxf.Update();
				objQueryRows.MoveNext();
			}//-- while (!objQueryRows.EOF)
			objQueryRows.Close();
			
			_Entity.Wxf							= objWxf;
			return _Entity;
		}
		/// <summary>
		/// Loads a single header into the entity for navigation and lookup, chosen by UDEF_CODE.
		/// Only the first row of the ordered result is used.
		/// </summary>
		public UID02801AE Retrieves(XEventArgs objEventArgs, UID02801AE _Entity)
		{

			if (_DocsPermission.AccessRight("UID02801A", ZZLOGON_ID, "ACCESS") == false)
			{
				_Entity.Exceptions.Add(new LogisticException("UID02801A", "NotAccessRight"));
				return _Entity;
			}//-- if(_DocsPermission.AccessRight() == false)

			List<UID02801AE> tempEntitys = new List<UID02801AE>();

			// This local builder shadows the shared field for the rest of the method, including
			// the customer lookup further down.
			CriteriaRetrieve objRetrieveEntity				= new CriteriaRetrieve(typeof(CQTHDTMEntity));
			objRetrieveEntity.Top							= objEventArgs.Top;
			objCondition									= objRetrieveEntity.NewCondition();
			// The setting decides whether paging runs in ascending CQT_NO order; LAST and PREV
			// sort the other way and take the first row.
			Boolean bOrderByAsc								= this._Setting.getBoolean("ZZOrderByAsc", "YES");
			switch (objEventArgs.UDEF_CODE)
			{
				// With ascending order, FIRST yields the smallest CQT_NO and LAST the largest.
				case "FIRST":
					objRetrieveEntity.OrderBy("CQT_NO", bOrderByAsc);
					break;
				case "LAST":
					objRetrieveEntity.OrderBy("CQT_NO", !bOrderByAsc);
					break;
				// NEXT takes the nearest key past the anchor in the configured direction. The
				// anchor is P_DATA when it is not empty, and CQT_NO otherwise. Ascending from Q005
				// asks for CQT_NO > Q005 sorted up, so Q006 comes first.
				case "NEXT":
					if (_Entity.P_DATA == "")
					{
						if (bOrderByAsc == true) { objCondition.GreaterThan("CQT_NO", _Entity.CQT_NO); } else { objCondition.LessThan("CQT_NO", _Entity.CQT_NO); }
					}
					else
					{
						if (bOrderByAsc == true) { objCondition.GreaterThan("CQT_NO", _Entity.P_DATA); } else { objCondition.LessThan("CQT_NO", _Entity.P_DATA); }
					}//-- if(_Entity.P_DATA == "")
					objRetrieveEntity.OrderBy("CQT_NO", bOrderByAsc);
					break;
				// PREV ignores P_DATA and mirrors NEXT: ascending from Q005 asks for CQT_NO < Q005
				// sorted down, so Q004 comes first.
				case "PREV":
					if (bOrderByAsc == false) 
					{
						 objCondition.GreaterThan("CQT_NO", _Entity.CQT_NO);
					} 
					else 
					{
						objCondition.LessThan("CQT_NO", _Entity.CQT_NO); 
					}//-- if(bOrderByAsc == false)
					objRetrieveEntity.OrderBy("CQT_NO", !bOrderByAsc);
					break;
				// CANCEL adds no filter, so it returns the first record in the configured order.
				case "CANCEL":
					objRetrieveEntity.OrderBy("CQT_NO", bOrderByAsc);
					break;
				// LOOKUP_COLUMN_NAME holds one or more column names separated by ";", each one
				// possibly prefixed with a table alias and a dot.
				case "LOOKUP":
					ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
					ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);
					String sLOOKUP_COLUMN_NAME					= objEventArgs.Data["LOOKUP_COLUMN_NAME"];
					String sLOOKUP_DATA							= objEventArgs.Data["LOOKUP_DATA"];
					// The appended ";" means a null input becomes ";", whose two empty parts are
					// both skipped; "T1.CQT_NO" splits into "T1.CQT_NO" and "", and the empty part
					// is skipped.
					sLOOKUP_COLUMN_NAME							= sLOOKUP_COLUMN_NAME+";";
					string[] aLOOKUP_COLUMN_NAME				= sLOOKUP_COLUMN_NAME.Split(';');
					for (int nLOOKUP_COLUMN = 0; nLOOKUP_COLUMN < aLOOKUP_COLUMN_NAME.Length; nLOOKUP_COLUMN++)
					{
						string sColumnName						= aLOOKUP_COLUMN_NAME[nLOOKUP_COLUMN].Trim();
						// Only the text after the first dot is kept; with no dot, IndexOf returns
						// -1 and the whole name is kept.
						sColumnName								= sColumnName.Substring(sColumnName.IndexOf('.') + 1);
						// A name is used only if CQTHDTMEntity has a public instance property by
						// that name, matched without regard to case; any other name is skipped.
						if (sColumnName == "" || typeof(CQTHDTMEntity).GetProperty(sColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) == null)
						{
							continue;
						}
						// When the event data holds more than one entry, each column's expression
						// goes into its own child condition of objCondition; otherwise it is added
						// to objCondition itself.
						if (objEventArgs.Data.Count > 1)
						{
							Condition objLookupCondition		= objCondition.NewCondition();
							objLookupCondition.Expression(sColumnName, sLOOKUP_DATA);
						}
						else
						{
							objCondition.Expression(sColumnName, sLOOKUP_DATA);
						}
					}
					objRetrieveEntity.OrderBy("CQT_NO", bOrderByAsc);
					break;
				case "ACTIVETAB":
					// With an empty CQT_NO, no key filter is added and the first record in the
					// configured order is returned.
					if (_Entity.CQT_NO != "")  { objCondition.Equals("CQT_NO", _Entity.CQT_NO); }
					objRetrieveEntity.OrderBy("CQT_NO", bOrderByAsc);
					break;
				default:
					if (_Entity.CQT_NO != "")  { objCondition.Equals("CQT_NO", _Entity.CQT_NO); }
					objRetrieveEntity.OrderBy("CQT_NO", bOrderByAsc);
					break;
			}

			// The rules applied are those of the table TABLE_NAME holds now: CQTHDTM after
			// Initialize, AddNew or Update, but a master table after Verify or Default on this
			// instance.
			_DataPermission.AccessCondition(objCondition);

			List<CQTHDTMEntity>					objCQTHDTMEntities	    = Trans.RetrieveEntitys<CQTHDTMEntity>(objRetrieveEntity);
			ZZTrace.Debug(ZFILE_NAME, "...123456...[" + objCQTHDTMEntities.Count);
			// With no rows, NEXT returns DataEOF, PREV DataBOF and FIRST or LAST DataBlank. LOOKUP
			// and ACTIVETAB leave the entity unchanged with no error, CANCEL marks it Verified,
			// and other codes change nothing.
			if (objCQTHDTMEntities.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
			{
				_Entity.Exceptions.Add(new LogisticException("CQT_NO", "DataEOF", "DataEOF"));
				return _Entity; // Data End of File
			}
			else if (objCQTHDTMEntities.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
			{
				_Entity.Exceptions.Add(new LogisticException("CQT_NO", "DataBOF", "DataBOF"));
				return _Entity; //-- Data Begin of File
			}
			else if (objCQTHDTMEntities.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
			{
				_Entity.Exceptions.Add(new LogisticException("CQT_NO", "DataBlank", "DataBlank")); 
				return _Entity;
			}
			else if (objCQTHDTMEntities.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
			{
				// lookup날 때 원하는 데이터가 없는경우...
			}
			else if (objCQTHDTMEntities.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
			{
			}
			else if (objCQTHDTMEntities.Count == 0)
			{
				if (objEventArgs.UDEF_CODE == "CANCEL")
				{
					_Entity.DATA_STATUS_CODE		= "Verified";
				}//-- if(objEventArgs.UDEF_CODE == "CANCEL")
			} //-- if (objCQTHDTMEntities.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
			else
			{ 
				CQTHDTMEntity objCQTHDTMEntity 									= objCQTHDTMEntities[0];
				// Sets a static trace flag that stays on for later calls, since nothing here
				// resets it.
				ZZTrace.IXLELIN_DEBUG_LOG = true;
				_Entity.CQT_NO					= objCQTHDTMEntity.CQT_NO;
				_Entity.ODTP_XREV				= objCQTHDTMEntity.ODTP_XREV;
				_Entity.ODTP_STATUS				= objCQTHDTMEntity.ODTP_STATUS;
				_Entity.ODTP_CODE				= objCQTHDTMEntity.ODTP_CODE;
				_Entity.COMP_CODE				= objCQTHDTMEntity.COMP_CODE;
				_Entity.SALES_CODE				= objCQTHDTMEntity.SALES_CODE;
				_Entity.CUS_CODE				= objCQTHDTMEntity.CUS_CODE;
				_Entity.PAY_CODE				= objCQTHDTMEntity.PAY_CODE;
				_Entity.CQT_REQ_DATE			= objCQTHDTMEntity.CQT_REQ_DATE;
				_Entity.CCY_CODE				= objCQTHDTMEntity.CCY_CODE;
				_Entity.PTERM_CODE				= objCQTHDTMEntity.PTERM_CODE;
				_Entity.EXPIRY_DATE				= objCQTHDTMEntity.EXPIRY_DATE;
				_Entity.XCHG_RATE				= objCQTHDTMEntity.XCHG_RATE;
				_Entity.SVIA_CODE				= objCQTHDTMEntity.SVIA_CODE;
				_Entity.DELY_CODE				= objCQTHDTMEntity.DELY_CODE;
				_Entity.CQT_ODTP_RMKS			= objCQTHDTMEntity.CQT_ODTP_RMKS;
		
				// Audit dates are turned into strings by _Convert; the users and security codes
				// are copied as stored.
				_Entity.UZADD_DATE				= _Convert.ToDateTimeString(objCQTHDTMEntity.ZADD_DATE);
				_Entity.UZADD_USER				= objCQTHDTMEntity.ZADD_USER;
				_Entity.UZCHG_DATE				= _Convert.ToDateTimeString(objCQTHDTMEntity.ZCHG_DATE);
				_Entity.UZCHG_USER				= objCQTHDTMEntity.ZCHG_USER;
				_Entity.USECURITY_CODE1			= objCQTHDTMEntity.ZSECURITY_CODE1;
				_Entity.USECURITY_CODE2			= objCQTHDTMEntity.ZSECURITY_CODE2;
				_Entity.USECURITY_CODE3			= objCQTHDTMEntity.ZSECURITY_CODE3;
				_Entity.USECURITY_CODE4			= objCQTHDTMEntity.ZSECURITY_CODE4;
				_Entity.USECURITY_CODE5			= objCQTHDTMEntity.ZSECURITY_CODE5;
				_Entity.USECURITY_CODE6			= objCQTHDTMEntity.ZSECURITY_CODE6;
				
				ZZTrace.Debug(ZFILE_NAME, "_Entity.CUS_CODE=" + _Entity.CUS_CODE);
				// Fills the customer name for display. A missing or unverified partner leaves
				// BPN_NAME01 as it was, with no error.
				if(_Entity.CUS_CODE.IsNullOrEmpty() == false)
				{
					// This assigns the local builder declared at the top of the method; the shared
					// objCondition field is still replaced.
					objRetrieveEntity				= new CriteriaRetrieve(typeof(BPNRTBMEntity));
					objRetrieveEntity.Top			= 1;
					objCondition					= objRetrieveEntity.NewCondition();
					objCondition.Equals("BPN_CODE", _Entity.CUS_CODE);
					_DataPermission.TABLE_NAME		= "BPNRTBM";
					_DataPermission.AccessCondition(objCondition);

					objEntityContainer				= Trans.RetrieveEntitys(objRetrieveEntity);
					ZZTrace.Debug(ZFILE_NAME, "BPNRTBM" + objEntityContainer.Count);
					if (objEntityContainer.Count > 0)
					{
						BPNRTBMEntity objBPNRTBMEntity		= (BPNRTBMEntity)objEntityContainer[0];

						if (objBPNRTBMEntity.Verified)
						{
							_Entity.CUS_CODE			    	= objBPNRTBMEntity.BPN_CODE;
							_Entity.BPN_NAME01				= objBPNRTBMEntity.BPN_NAME01;
						}
						else
						{
						}//-- if(objBPNRTBMEntity.Verified)
					}
					else
					{
					}//-- if(objEntityContainer.Count > 0)
				}//-- if(_Entity.CUS_CODE != "")

				// Set only when a header row was loaded.
				_Entity.DATA_STATUS_CODE		= "Verified";
		
			}//-- if (objCQTHDTMEntities.Count > 0)
		
			return _Entity;
		}

		/// <summary>
		/// Inserts a new header. The quotation number comes from the key generator, so any CQT_NO
		/// supplied by the caller is replaced.
		/// </summary>
		public UID02801AE AddNew(UID02801AE _Entity)
		{

			if (_DocsPermission.AccessRight("UID02801A", ZZLOGON_ID, "ADDNEW") == false)
			{
				_Entity.Exceptions.Add(new LogisticException("UID02801A", "NotAddnewRight"));
				return _Entity;
			}//-- if (_DocsPermission.AccessRight("UID02801A", ZZLOGON_ID, "ADDNEW") == false)
			// Marking the activity ADDNEW makes Verify skip its check that the header already
			// exists.
			_Entity.ATVT_CODE			 = "ADDNEW";
			_Entity = Verify(_Entity);
			if (_Entity.Exceptions.Count > 0) { return _Entity; }

			CQTHDTMEntity objCQTHDTMEntity 		    = new CQTHDTMEntity();

			// Builds the next number from the company, the order type and class CQ; the result
			// comes back in ORD_NO.
			ZZHDKeyLib objZZHDKeyLib				= new ZZHDKeyLib();
			objZZHDKeyLib.Trans					= Trans;
			objZZHDKeyLib.COMP_CODE				= _Entity.COMP_CODE;
			objZZHDKeyLib.ODTP_CODE				= _Entity.ODTP_CODE;
			objZZHDKeyLib.ODTP_CLASS_CODE			= "CQ";
			objZZHDKeyLib.Process();
			_Entity.CQT_NO                     = objZZHDKeyLib.ORD_NO;
			objCQTHDTMEntity.CQT_NO			    = _Entity.CQT_NO;
			// Fills the entity by key. Verified true means a row with the generated number already
			// exists, and the insert stops with DataExist.
			Trans.RetrieveEntity(objCQTHDTMEntity);
			if (objCQTHDTMEntity.Verified)
			{
				_Entity.Exceptions.Add(new LogisticException("CQT_NO", "DataExist", _Entity.CQT_NO));
				return _Entity;
			}
			
			// ZCHG_DATE and ZCHG_USER are not set on insert, so UZCHG_DATE and UZCHG_USER below
			// report the new entity's initial values.
			objCQTHDTMEntity.ZADD_DATE			= DateTime.Now;
			objCQTHDTMEntity.ZADD_USER			= ZZLOGON_ID;


			_DataPermission.TABLE_NAME			    = "CQTHDTM";
			_DataPermission.DataAccessRight();
			objCQTHDTMEntity.ZSECURITY_CODE1		    = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
			objCQTHDTMEntity.ZSECURITY_CODE2		    = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
			objCQTHDTMEntity.ZSECURITY_CODE3		    = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
			objCQTHDTMEntity.ZSECURITY_CODE4		    = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
			objCQTHDTMEntity.ZSECURITY_CODE5		    = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
			objCQTHDTMEntity.ZSECURITY_CODE6		    = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
			// ZSECURITY_RIGHT is read as an integer, while the six security codes are read as
			// values.
			objCQTHDTMEntity.ZSECURITY_RIGHT 	            = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
			_Entity.UZADD_DATE				= _Convert.ToDateTimeString(objCQTHDTMEntity.ZADD_DATE);
			_Entity.UZADD_USER				= objCQTHDTMEntity.ZADD_USER;
			_Entity.UZCHG_DATE				= _Convert.ToDateTimeString(objCQTHDTMEntity.ZCHG_DATE);
			_Entity.UZCHG_USER				= objCQTHDTMEntity.ZCHG_USER;
			_Entity.USECURITY_CODE1		    = objCQTHDTMEntity.ZSECURITY_CODE1;
			_Entity.USECURITY_CODE2		    = objCQTHDTMEntity.ZSECURITY_CODE2;
			_Entity.USECURITY_CODE3		    = objCQTHDTMEntity.ZSECURITY_CODE3;
			_Entity.USECURITY_CODE4		    = objCQTHDTMEntity.ZSECURITY_CODE4;
			_Entity.USECURITY_CODE5		    = objCQTHDTMEntity.ZSECURITY_CODE5;
			_Entity.USECURITY_CODE6		    = objCQTHDTMEntity.ZSECURITY_CODE6;

			objCQTHDTMEntity.CQT_NO			    = _Entity.CQT_NO;
			objCQTHDTMEntity.ODTP_XREV		    = _Entity.ODTP_XREV;
			// The status copied here is overwritten with Draft below, so a new header is always
			// saved as Draft, whatever status the caller sent.
			objCQTHDTMEntity.ODTP_STATUS		    = _Entity.ODTP_STATUS;
			objCQTHDTMEntity.ODTP_CODE		    = _Entity.ODTP_CODE;
			objCQTHDTMEntity.COMP_CODE		    = _Entity.COMP_CODE;
			objCQTHDTMEntity.SALES_CODE		    = _Entity.SALES_CODE;
			objCQTHDTMEntity.CUS_CODE		    = _Entity.CUS_CODE;
			objCQTHDTMEntity.PAY_CODE		    = _Entity.PAY_CODE;
			objCQTHDTMEntity.CQT_REQ_DATE		    = _Entity.CQT_REQ_DATE;
			objCQTHDTMEntity.CCY_CODE		    = _Entity.CCY_CODE;
			objCQTHDTMEntity.PTERM_CODE		    = _Entity.PTERM_CODE;
			objCQTHDTMEntity.EXPIRY_DATE		    = _Entity.EXPIRY_DATE;
			objCQTHDTMEntity.XCHG_RATE		    = _Entity.XCHG_RATE;
			objCQTHDTMEntity.SVIA_CODE		    = _Entity.SVIA_CODE;
			objCQTHDTMEntity.DELY_CODE		    = _Entity.DELY_CODE;
			objCQTHDTMEntity.CQT_ODTP_RMKS		    = _Entity.CQT_ODTP_RMKS;
			_Entity.ODTP_STATUS = "Draft";
			objCQTHDTMEntity.ODTP_STATUS = _Entity.ODTP_STATUS;
			

			Trans.SaveChanges(objCQTHDTMEntity);

			
			ZZTrace.Debug(ZFILE_NAME, "_Entity.CUS_CODE=" + _Entity.CUS_CODE);
			// Runs after the save, so it only affects the entity returned; BPN_NAME01 is not one
			// of the fields written to the record.
			if(_Entity.CUS_CODE.IsNullOrEmpty() == false)
			{
				objRetrieveEntity				= new CriteriaRetrieve(typeof(BPNRTBMEntity));
				objRetrieveEntity.Top			= 1;
				objCondition					= objRetrieveEntity.NewCondition();
				objCondition.Equals("BPN_CODE", _Entity.CUS_CODE);
				_DataPermission.TABLE_NAME		= "BPNRTBM";
				_DataPermission.AccessCondition(objCondition);

				objEntityContainer				= Trans.RetrieveEntitys(objRetrieveEntity);
				ZZTrace.Debug(ZFILE_NAME, "BPNRTBM" + objEntityContainer.Count);
				if (objEntityContainer.Count > 0)
				{
					BPNRTBMEntity objBPNRTBMEntity		= (BPNRTBMEntity)objEntityContainer[0];

					if (objBPNRTBMEntity.Verified)
					{
						_Entity.CUS_CODE			    	= objBPNRTBMEntity.BPN_CODE;
						_Entity.BPN_NAME01				= objBPNRTBMEntity.BPN_NAME01;
					}
					else
					{
					}//-- if(objBPNRTBMEntity.Verified)
				}
				else
				{
				}//-- if(objEntityContainer.Count > 0)
			}//-- if(_Entity.CUS_CODE != "")

			_Entity.DATA_STATUS_CODE		= "Verified";

			return _Entity; 

		}
		/// <summary>
		/// Updates an existing header. The stored creation audit fields are kept, while the change
		/// date and user are replaced.
		/// </summary>
		public UID02801AE Update(UID02801AE _Entity)
		{

			if (_DocsPermission.AccessRight("UID02801A", ZZLOGON_ID, "UPDATE") == false)
			{
				_Entity.Exceptions.Add(new LogisticException("UID02801A", "NotUpdateRight"));
				return _Entity;
			}//-- if(_DocsPermission.AccessRight() == false)
			_Entity.ATVT_CODE			 = "UPDATE";
			// An empty number adds DataMiss, but Verify still runs; its existence check then looks
			// up CQT_NO "", and throws DataNotFd unless such a row exists.
			if (_Entity.CQT_NO == "")
			{
				_Entity.Exceptions.Add(new LogisticException("CQT_NO", "DataMiss"));
			}
			_Entity = Verify(_Entity);
			if (_Entity.Exceptions.Count > 0) { return _Entity; }

			// Rereads the header under the update rules of CQTHDTM. A missing or unverified row
			// adds DataNotFd without the key value.
			objRetrieveEntity					= new CriteriaRetrieve(typeof(CQTHDTMEntity));
			objCondition						= objRetrieveEntity.NewCondition();
			objCondition.Equals("CQT_NO", _Entity.CQT_NO);
			_DataPermission.TABLE_NAME			= "CQTHDTM";
			_DataPermission.UpdateCondition(objCondition);

			EntityObject objEntityObject			= Trans.RetrieveEntity(objRetrieveEntity);
			if (objEntityObject != null)
			{ 
				CQTHDTMEntity objCQTHDTMEntity					= (CQTHDTMEntity)objEntityObject;
		
				if (objCQTHDTMEntity.Verified)
				{
				    objCQTHDTMEntity.ZCHG_DATE		    = DateTime.Now;
				    objCQTHDTMEntity.ZCHG_USER		    = ZZLOGON_ID;

			            objCQTHDTMEntity.CQT_NO			    = _Entity.CQT_NO;
			            objCQTHDTMEntity.ODTP_XREV		    = _Entity.ODTP_XREV;
			            // Unlike AddNew, the status is taken from the caller here; Verify has
			            // already rejected a stored status of "A".
			            objCQTHDTMEntity.ODTP_STATUS		    = _Entity.ODTP_STATUS;
			            objCQTHDTMEntity.ODTP_CODE		    = _Entity.ODTP_CODE;
			            objCQTHDTMEntity.COMP_CODE		    = _Entity.COMP_CODE;
			            objCQTHDTMEntity.SALES_CODE		    = _Entity.SALES_CODE;
			            objCQTHDTMEntity.CUS_CODE		    = _Entity.CUS_CODE;
			            objCQTHDTMEntity.PAY_CODE		    = _Entity.PAY_CODE;
			            objCQTHDTMEntity.CQT_REQ_DATE		    = _Entity.CQT_REQ_DATE;
			            objCQTHDTMEntity.CCY_CODE		    = _Entity.CCY_CODE;
			            objCQTHDTMEntity.PTERM_CODE		    = _Entity.PTERM_CODE;
			            objCQTHDTMEntity.EXPIRY_DATE		    = _Entity.EXPIRY_DATE;
			            objCQTHDTMEntity.XCHG_RATE		    = _Entity.XCHG_RATE;
			            objCQTHDTMEntity.SVIA_CODE		    = _Entity.SVIA_CODE;
			            objCQTHDTMEntity.DELY_CODE		    = _Entity.DELY_CODE;
			            objCQTHDTMEntity.CQT_ODTP_RMKS		    = _Entity.CQT_ODTP_RMKS;

				    Trans.SaveChanges(objCQTHDTMEntity);

			
				ZZTrace.Debug(ZFILE_NAME, "_Entity.CUS_CODE=" + _Entity.CUS_CODE);
				if(_Entity.CUS_CODE.IsNullOrEmpty() == false)
				{
					objRetrieveEntity				= new CriteriaRetrieve(typeof(BPNRTBMEntity));
					objRetrieveEntity.Top			= 1;
					objCondition					= objRetrieveEntity.NewCondition();
					objCondition.Equals("BPN_CODE", _Entity.CUS_CODE);
					_DataPermission.TABLE_NAME		= "BPNRTBM";
					_DataPermission.AccessCondition(objCondition);

					objEntityContainer				= Trans.RetrieveEntitys(objRetrieveEntity);
					ZZTrace.Debug(ZFILE_NAME, "BPNRTBM" + objEntityContainer.Count);
					if (objEntityContainer.Count > 0)
					{
						BPNRTBMEntity objBPNRTBMEntity		= (BPNRTBMEntity)objEntityContainer[0];

						if (objBPNRTBMEntity.Verified)
						{
							_Entity.CUS_CODE			    	= objBPNRTBMEntity.BPN_CODE;
							_Entity.BPN_NAME01				= objBPNRTBMEntity.BPN_NAME01;
						}
						else
						{
						}//-- if(objBPNRTBMEntity.Verified)
					}
					else
					{
					}//-- if(objEntityContainer.Count > 0)
				}//-- if(_Entity.CUS_CODE != "")

				    // Audit and security values are read back from the record after the save, so
				    // the caller sees the stored creation data and the new change data.
				    _Entity.UZADD_DATE			    = _Convert.ToDateTimeString(objCQTHDTMEntity.ZADD_DATE);
				    _Entity.UZADD_USER			    = objCQTHDTMEntity.ZADD_USER;
				    _Entity.UZCHG_DATE			    = _Convert.ToDateTimeString(objCQTHDTMEntity.ZCHG_DATE);
				    _Entity.UZCHG_USER			    = objCQTHDTMEntity.ZCHG_USER;
				    _Entity.USECURITY_CODE1		    = objCQTHDTMEntity.ZSECURITY_CODE1;
				    _Entity.USECURITY_CODE2		    = objCQTHDTMEntity.ZSECURITY_CODE2;
				    _Entity.USECURITY_CODE3		    = objCQTHDTMEntity.ZSECURITY_CODE3;
				    _Entity.USECURITY_CODE4		    = objCQTHDTMEntity.ZSECURITY_CODE4;
				    _Entity.USECURITY_CODE5		    = objCQTHDTMEntity.ZSECURITY_CODE5;
				    _Entity.USECURITY_CODE6		    = objCQTHDTMEntity.ZSECURITY_CODE6;

				    _Entity.DATA_STATUS_CODE 		= "Verified";
				}
				else
				{
					_Entity.Exceptions.Add(new LogisticException("CQT_NO", "DataNotFd"));
				}//-- if (objCQTHDTMEntity.Verified)
			}
			else 
			{
				_Entity.Exceptions.Add(new LogisticException("CQT_NO", "DataNotFd"));
			}//-- if (objEntityObject != null)

			return _Entity;
		}
		/// <summary>
		/// Deletes a header and every CQTDTLM and CQTMITM row with the same CQT_NO. Verify is not
		/// called, so the status "A" check does not run on this path.
		/// </summary>
		public UID02801AE Delete(UID02801AE _Entity)
		{
			if (_DocsPermission.AccessRight("UID02801A", ZZLOGON_ID, "DELETE") == false)
			{
				_Entity.Exceptions.Add(new LogisticException("UID02801A", "NotDeleteRight"));
				return _Entity;
			}//-- if(_DocsPermission.AccessRight() == false)

			_Entity.ATVT_CODE			 = "DELETE";

			// An empty number stops the call before any read.
			if (_Entity.CQT_NO == "")
			{
				_Entity.Exceptions.Add(new LogisticException("CQT_NO", "DataMiss"));
				return _Entity;
			}//-- if(_Entity.CQT_NO == "")

			objRetrieveEntity			= new CriteriaRetrieve(typeof(CQTHDTMEntity));
			objCondition				= objRetrieveEntity.NewCondition();
			objCondition.Equals("CQT_NO", _Entity.CQT_NO);
			// The delete rules applied are those of the table TABLE_NAME holds at this point,
			// which this method does not set.
			_DataPermission.DeleteCondition(objCondition);
			
			EntityObject objEntityObject					= Trans.RetrieveEntity(objRetrieveEntity);
			if (objEntityObject != null)
			{
				if (objEntityObject.Verified)
				{
				                // The header is removed first, then the child rows. The child
				                // reads add no data-rights filter, so every matching child row is
				                // deleted.
				                Trans.DeleteEntity(objEntityObject);
				                objRetrieveEntity				= new CriteriaRetrieve(typeof(CQTDTLMEntity));
                                                objCondition					= objRetrieveEntity.NewCondition();
                                                objCondition.Equals("CQT_NO", _Entity.CQT_NO);
                                                List<EntityObject> objCQTDTLMEntities = Trans.RetrieveEntitys(objRetrieveEntity);
                                                for(int i=0; i<objCQTDTLMEntities.Count; i++)
                                                {
	                                                Trans.DeleteEntity(objCQTDTLMEntities[i]);
                                                }
				                // Same shared field as the assignment above, since Delete declares
				                // no local of that name.
				                this.objRetrieveEntity				= new CriteriaRetrieve(typeof(CQTMITMEntity));
				                objCondition					= objRetrieveEntity.NewCondition();
				                objCondition.Equals("CQT_NO", _Entity.CQT_NO);
				                List<EntityObject> objCQTMITMEntities = Trans.RetrieveEntitys(objRetrieveEntity);
                                                for(int i=0; i<objCQTMITMEntities.Count; i++)
                                                {
	                                                Trans.DeleteEntity(objCQTMITMEntities[i]);
                                                }
				}
				else
				{
					_Entity.Exceptions.Add(new LogisticException("CQT_NO", "DataNotFd"));
					return _Entity;
				}//-- if (objEntityObject.Verified)
			}//-- if (objEntityObject != null)
			else
			{
				_Entity.Exceptions.Add(new LogisticException("CQT_NO", "DataNotFd"));
			}//-- if (objEntityObject != null)
		

			return _Entity;
		}

		/// <summary>
		/// Hook for screen-specific actions; it returns the entity unchanged and ignores cMethod.
		/// </summary>
		public UID02801AE UserDefine(XEventArgs cMethod, UID02801AE _Entity)
		{
            return _Entity;
		}
	}
}
