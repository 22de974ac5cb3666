/*
 * Keeps one loaded sdt data set together with its local display configuration, correction
 * parameters and per-section selection state, and applies user edits to the sections' test points.
 * Edits include judging first arrival and amplitude, setting arrival times by hand, copying,
 * pasting, inserting, deleting, negating and zeroing waveforms, and re-filtering and time-shifting
 * whole sections. Callers are expected to call SaveOperate before an edit: it pushes a cloned
 * snapshot of file data, selection and correction parameters onto a bounded undo list, which
 * UndoOperate, RedoOperate and RecoveryToBak swap in and out. The local configuration is read and
 * written with BinaryFormatter, and reading goes through a binder that limits which types can be
 * restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using FenmeTia.Algorithm;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace FenmeTia
{
	/// <summary>
	/// sdt文件命令控制器
	/// </summary>
	[Serializable]
    public class CSDTController
    {
		/// <summary>
		/// sdt数据
		/// </summary>
		public CSDTData SdtData;
		/// <summary>
		/// 本地配置
		/// </summary>
		private CSDTLocalCfg _localCfg;
		/// <summary>
		/// Correction parameters (digital filter and per-section time amend); replaced with a fresh
		/// instance by initMember and swapped with cloned copies by undo, redo and backup restore.
		/// </summary>
		private CSdtAmendParam _amendParam;
		public CSdtAmendParam AmendParam
		{
			get
			{
				return _amendParam;
			}

			set
			{
				_amendParam = value;
			}
		}

		// 当前文件名
		public String CurFileName { get => SdtData?.CurFileName;  }
		/// <summary>
		/// Upper bound used when trimming the undo and redo lists; the oldest snapshot is dropped
		/// first.
		/// </summary>
		public readonly int MaxOperateCnt = 5;
        /// <summary>
        /// 是否是备份数据显示状态标识符
        /// </summary>
        public bool _isbakdatashow = false;
        /// <summary>
        /// 是否显示零线标识符
        /// </summary>
        public bool _isShowZeroWave = true;
		/// <summary>
		/// 设备是否锁定，锁定时不会更改任何设备参数
		/// </summary>
        public bool _deviceLock = false;
        /// <summary>
        /// Set only from outside this class; nothing shown here reads it.
        /// </summary>
        public bool _cfgLock = false;

		/// <summary>
		/// 操作类型
		/// </summary>
		public CSdtOpStatus OpStatus
		{
			get
			{
				return _opStatus;
			}

			set
			{
				_opStatus = value;
			}
		}

		/// <summary>
		/// Backing config for UIParam and LockedParam, so every constructor loads it before any
		/// code touches those properties.
		/// </summary>
		public CSDTLocalCfg LocalCfg
		{
			get
			{
				return _localCfg;
			}

			set
			{
				_localCfg = value;
			}
		}

		/// <summary>
		/// Undo and redo snapshot stacks; the last element is the most recent snapshot, index 0 the
		/// oldest and first to be trimmed.
		/// </summary>
		private List<COperateBuf> _undoDataBuf = new List<COperateBuf>();
        private List<COperateBuf> _redoDataBuf = new List<COperateBuf>();
        /// <summary>
        /// Holds cloned points from the last CopyOperate, consumed by PastePointData and
        /// InsertPointData.
        /// </summary>
        private CCopyBuf _copyBuf = new CCopyBuf();
        private CSdtOpStatus _opStatus = new CSdtOpStatus();
		/// <summary>
		/// One operation status per section, rebuilt by initMember; with no data loaded it holds
		/// the current _opStatus object itself.
		/// </summary>
		private List<CSdtOpStatus> _allOpStatus = new List<CSdtOpStatus>();

		/// <summary>
		/// 当前截面号
		/// </summary>
		public int CurSectNo
		{
			get
			{
				// CurSectNo lives inside _opStatus, so replacing _opStatus (initMember, undo) also
				// changes the current section.
				return _opStatus.CurSectNo;
			}
			set
			{
				_opStatus.CurSectNo = value;
			}
		}
		/// <summary>
		/// 当前个选中深度点下标，当选中多个深度点时为最后一个点下标
		/// </summary>
		public int CurPointIdx => GetDepthIdx(CurSectNo, SelectDepths);

		/// <summary>
		/// 已复制的深度
		/// </summary>
		public List<float> CopiedDeepths
		{
			get
			{
				return _opStatus.CopiedDeepth;
			}
			set
			{
				_opStatus.CopiedDeepth = value;
			}
		}

		/// <summary>
		/// 界面参数
		/// </summary>
		public CSdtUIParam UIParam
		{
			get
			{
				// Needs _localCfg, which every constructor sets through LoadLocalCfg before
				// initMember runs.
				return _localCfg.UIParam;
			}
			set
			{
				_localCfg.UIParam = value;
			}
		}

		/// <summary>
		/// 数字滤波参数
		/// </summary>
		public CSdtDigitalFilter DigitalFilter
		{
			get
			{
				// Needs _amendParam, which exists only after initMember or the copy constructor
				// has set it.
				return _amendParam.DigitalFilter;
			}
			set
			{
				_amendParam.DigitalFilter = value;
			}
		}

		/// <summary>
		/// 各截面时间修正值
		/// </summary>
		public float[] TimeAmend
		{
			get
			{
				return _amendParam.TimeAmend;
			}
			set
			{
				_amendParam.TimeAmend = value;
			}
		}

		public CSdtFileInfo FileInfo
		{
			get
			{
				// FileInfo, PrjCfg, Gap and the section-list properties dereference SdtData
				// without a null check, so they throw NullReferenceException while no file is
				// loaded.
				return SdtData.SdtFileData.SdtCfg.FileInfo;
			}
			set
			{
				SdtData.SdtFileData.SdtCfg.FileInfo = value;
			}
		}

		public CSdtPrjCfg PrjCfg
		{
			get
			{
				return SdtData.SdtFileData.SdtCfg.PrjCfg;
			}
			set
			{
				SdtData.SdtFileData.SdtCfg.PrjCfg = value;
			}
		}

		/// <summary>
		/// 采样间隔
		/// </summary>
		public float SampleInterval => PrjCfg.SampleInfo.SampleInterval;

		/// <summary>
		/// 采样间距
		/// </summary>
		public float Gap
		{
			get
			{
				return SdtData.SdtFileData.SdtCfg.PrjCfg.SampleInfo.Gap;
			}
			set
			{
				SdtData.SdtFileData.SdtCfg.PrjCfg.SampleInfo.Gap = value;
			}
		}

		/// <summary>
		/// Point lists inside these sections are edited in place by most methods below.
		/// </summary>
		public List<CSdtSectData> ListSectData => SdtData.SdtFileData.SectData;

		public List<CSdtSectInfo> ListSectInfo => SdtData.ListSectInfo;

		/// <summary>
		/// Indexes by CurSectNo, so it throws ArgumentOutOfRangeException if CurSectNo is outside
		/// the section list.
		/// </summary>
		public CSdtSectData CurSectData => SdtData.SdtFileData.SectData[CurSectNo];

		/// <summary>
		/// 选中的深度集合
		/// </summary>
		public List<float> SelectDepths
		{
			get
			{
				return _opStatus.SelectDepths;
			}
			set
			{
				_opStatus.SelectDepths = value;
			}
		}

		/// <summary>
		/// 各截面操作状态
		/// </summary>
		public List<CSdtOpStatus> allSectDepths
		{
			get
			{
				return _allOpStatus;
			}
			set
			{
				_allOpStatus = value;
			}
		}

		/// <summary>
		/// Stored in the local config, so it is written out whenever the config is saved.
		/// </summary>
		public CSdtLockedParam LockedParam
		{
			get
			{
				return _localCfg.LockedParam;
			}
			set
			{
				_localCfg.LockedParam = value;
			}
		}

		/// <summary>
		/// Provides the low-pass and high-pass filters that filterWave applies to point data.
		/// </summary>
		public CSDTAlgorithm Algorithm = new CSDTAlgorithm();

		/// <summary>
		/// 终止波幅判定数据缓存
		/// </summary>
		public List<float> _judgeSection = new List<float>();
        /// <summary>
        /// 存储选择的测点深度（用于不连续step测试）
        /// </summary>
        public List<float> _judgeDepthSection = new List<float>();
        /// <summary>
        /// The local config is loaded before SdtData is built and before initMember, because
        /// initMember writes UIParam.BGapNormalizedVal into that config; with a file, the config is
        /// looked up as sdt.cfg beside it.
        /// </summary>
        public CSDTController(String filename)
        {

			if (string.IsNullOrEmpty(filename))
			{
				SdtData = null;
				LoadLocalCfg(SDTConstant.LocalCfgFile);
			}
			else
			{
				var localCfgFile = Path.GetDirectoryName(filename) + "\\sdt.cfg";
				LoadLocalCfg(localCfgFile);
				SdtData = new CSDTData(filename);
			}

			initMember();
		}

		/// <summary>
		/// 将@ctrl拷贝为新对象
		/// </summary>
		/// <param name="ctrl"></param>
		public CSDTController(CSDTController ctrl)
		{
			// Each part is passed through CSDTGlobal.Clone; initMember is not called, so the undo,
			// redo and per-section status lists start from their field initializers, empty.
			LocalCfg = CSDTGlobal.Clone(ctrl.LocalCfg);
			Algorithm = CSDTGlobal.Clone(ctrl.Algorithm);
			SdtData = CSDTGlobal.Clone(ctrl.SdtData);
			OpStatus = CSDTGlobal.Clone(ctrl.OpStatus);
			AmendParam = CSDTGlobal.Clone(ctrl.AmendParam);
		}
		public CSDTController(SdtData ptData)
		{
			// Builds the data set from an in-memory object and, having no file path, takes the
			// config from the default location.
			LoadLocalCfg(SDTConstant.LocalCfgFile);
			SdtData = new CSDTData(ptData);
			initMember();
		}

		/// <summary>
		/// Returns false only when nothing is loaded; otherwise the data are saved first and the
		/// config is then written as sdt.cfg in the directory of CurFileName.
		/// </summary>
		public bool SaveFile(string filename = "")
		{
			if (SdtData == null)
				return false;
			SdtData.SaveFile(filename );
			var localCfgFile = Path.GetDirectoryName( SdtData.CurFileName) + "\\sdt.cfg";
			SaveLocalCfg(localCfgFile);
			return true;
		}
		/// <summary>
		/// Writes the local config to the default location, only when data are loaded.
		/// </summary>
		public void CloseFile()
		{
			if (SdtData == null)
				return;
			SaveLocalCfg(SDTConstant.LocalCfgFile);
		}

		/// <summary>
		/// 加载本地配置文件
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public bool LoadLocalCfg(string fileName)
        {
            // Starts from a default config so _localCfg is never left unset; the given file is
            // tried first, then the default file. After a successful read IPointWaveAmpFactor is
            // forced to 0, so that value is never restored from disk. Always returns true, even
            // when both reads fail.
            var fileNameTmp = fileName;
            _localCfg = new CSDTLocalCfg();
            // 若目标文件不存在，则使用打包文件
            if (File.Exists(fileNameTmp))
            {
                readCfgFile(out _localCfg, fileNameTmp);
                LocalCfg.UIParam.IPointWaveAmpFactor = 0;
            }
            else if (File.Exists(SDTConstant.LocalCfgFile))
            {
                readCfgFile(out _localCfg, SDTConstant.LocalCfgFile);
                LocalCfg.UIParam.IPointWaveAmpFactor = 0;
            }

            return true;
        }

		/// <summary>
		/// 保存本地配置文件
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public bool SaveLocalCfg(string fileName)
        {
            // Always returns true; saveCfgFile reports failures itself through a message box.
            saveCfgFile(LocalCfg, fileName);
            return true;
        }
		/// <summary>
		/// 获取截面名称
		/// </summary>
		/// <param name="sectNo"></param>
		/// <returns></returns>
		public string GetSectName(int sectNo)
        {
            // Throws ArgumentOutOfRangeException for an invalid sectNo; no range check is done
            // here.
            return SdtData.SdtFileData.SectData[sectNo].SectInfo.SectName;
        }

       
		// 修正波形和时间
		public void ModifyWave(List<float> lastTimeAmend)
        {
			// For each section: clone the section so the old first-arrival and amplitude indexes
			// survive, restore raw data from backup, re-filter, then move the indexes by the
			// change in time amend expressed in samples. Example: lastTimeAmend 2.0, TimeAmend
			// 1.0, SampleInterval 0.5 gives (2.0 - 1.0) / 0.5 = 2 samples. The cast truncates
			// toward zero. lastTimeAmend needs at least one entry per section.
			for (int i = 0; i < ListSectInfo.Count; i++)
            {
				CSdtSectData sect = CSDTGlobal.Clone(ListSectData[i]);

				RecoverWave(i);
				filterWave(i);

				float diffTimeAmend = lastTimeAmend[i] - TimeAmend[i];
				int amendPointCnt = (int)(diffTimeAmend / SampleInterval);
				for (int j = 0; j < sect.Points.Count; j++)
				{
					// Clamping is decided on the amplitude index alone, and both indexes are then
					// set to the same bound, 0 or SampleLength.
					if (sect.Points[j].FirstAmpIndex + amendPointCnt <= 0)
					{
						ListSectData[i].Points[j].FirstAmpIndex = 0;
						ListSectData[i].Points[j].FirstTimeIndex = 0;
					}
					else if (sect.Points[j].FirstAmpIndex + amendPointCnt >= SdtData.SdtFileData.SdtCfg.PrjCfg.SampleInfo.SampleLength)
					{
						ListSectData[i].Points[j].FirstAmpIndex = SdtData.SdtFileData.SdtCfg.PrjCfg.SampleInfo.SampleLength;
						ListSectData[i].Points[j].FirstTimeIndex = SdtData.SdtFileData.SdtCfg.PrjCfg.SampleInfo.SampleLength;
					}
					else
					{
						ListSectData[i].Points[j].FirstAmpIndex = sect.Points[j].FirstAmpIndex + amendPointCnt;
						ListSectData[i].Points[j].FirstTimeIndex = sect.Points[j].FirstTimeIndex + amendPointCnt;
					}
				}
				// timeAmend shifts the restored samples by the current TimeAmend and recomputes
				// both times, so it must run after the indexes are updated; CalAllStandard then
				// sees the final values.
				timeAmend(i);
				SdtData.CalAllStandard(ListSectData[i]);
			}


		}
        /// <summary>
        /// 根据设定值修正各截面延时
        /// </summary>
        /// <param name="lastDelayAmend"></param>
        public void ModifyWaveDelay(List< float> lastDelayAmend)
        {
            // For each point the delay change is turned into a sample count, the samples are
            // shifted by it, and both indexes are moved back by the same count. Example: delay 10
            // to 12 at interval 0.5 gives 4 samples, so the data shift left by 4 and each index
            // drops by 4.
            for (int i = 0; i < ListSectInfo.Count; i++)
            {
                CSdtSectData sectData = ListSectData[i];
                List<CSdtPointData> pointsData = sectData.Points;
                for (int j = 0; j < pointsData.Count; j++)
                {
                    int amendPointCnt = (int)((lastDelayAmend[i] - pointsData[j].Delay) / PrjCfg.SampleInfo.SampleInterval);
                    CSdtPointData point = pointsData[j];
                    timeAmendPoint(ref point, amendPointCnt);
                    point.FirstAmpIndex = point.FirstAmpIndex - amendPointCnt;
                    point.FirstTimeIndex = point.FirstTimeIndex - amendPointCnt;

                    // Both times are recomputed before the point's Delay is overwritten, so any
                    // use of Delay inside getT or getTime sees the old value.
                    point.FirstTime = CSDTAlgorithm.getT(pointsData, j);
                    point.FirstAmpTime = CSDTAlgorithm.getTime(point, point.FirstAmpIndex);
                    pointsData[j].Delay = lastDelayAmend[i];

                }
                // The section info delay is set after every point has been updated, so it always
                // matches the points' new delay.
                ListSectInfo[i].Delay =  lastDelayAmend[i];
            }
        }
    
		/// <summary>
		/// 波速判读
		/// </summary>
		/// <param name="type"> 0:单点判读,1:多选,2:全选,3:多点后续算法,4:多选后续算法,5:全选后续算法</param>
		public void JudgeWave(int type)
		{
			// Type selects the scope: 0 and 3 work on the current point, 1 and 4 on the current
			// section, 2 and 5 on every section; 3 to 5 also pass _judgeSection to judgePoint.
			// Types 10, 20 and 30 pass their own code to judgePoint for the current point, and 11
			// and 12 pass code 10 to every point in the current section or in all sections. Types
			// 6 to 9, and any other value, change nothing. Every section that is touched gets
			// CalAllStandard afterwards.
			if (SdtData == null)
				return;
			// One threshold value is shared by every judging case below.
			float judgeLiminal = UIParam.FJudgeLiminalVal;
			switch (type)
			{
				// 单选判定
				case 0:
					{
						var sd = SdtData.SdtFileData.SectData[CurSectNo];
						// CurPointIdx comes from the last selected depth and is -1 when that depth
						// matches no point.
						SdtData.judgePoint(sd, CurPointIdx, judgeLiminal);
						SdtData.CalAllStandard(sd);
					}
					break;

				// 多选判定type=1
				case 1:
					{
						int tagst = 0;
						int tagend = 0;
						// A range applies only when exactly two positive depths are stored; the
						// ends are converted to indexes in the current section and swapped so
						// tagst is not greater than tagend. When either depth matches no point,
						// its index is -1.
						if (_judgeDepthSection.Count == 2)
						{
							if (_judgeDepthSection[0] > 0 && _judgeDepthSection[1] > 0)
							{
								tagst = GetDepthIdx(CurSectNo, _judgeDepthSection[0]);
								tagend = GetDepthIdx(CurSectNo, _judgeDepthSection[1]);
								if (tagst > tagend)
								{
									int t = tagend;
									tagend = tagst;
									tagst = t;
								}
							}
						}

						var sd = SdtData.SdtFileData.SectData[CurSectNo];
						for (int i = 0; i < sd.Points.Count; i++)
						{
							// tagst and tagend both 0 means no range, so every point is judged; a
							// range whose ends both resolve to index 0 is handled the same way.
							if (tagst == 0 && tagend == 0 || (i >= tagst && i <= tagend))
							{
								SdtData.judgePoint(sd, i, judgeLiminal);
							}

						}
						SdtData.CalAllStandard(sd);
					}
					break;

				// 全选判定
				case 2:
					{
						int tagst = 0;
						int tagend = 0;
						if (_judgeDepthSection.Count == 2)
						{
							if (_judgeDepthSection[0] > 0 && _judgeDepthSection[1] > 0)
							{
								// The range is resolved against the current section but applied by
								// index to every section.
								tagst = GetDepthIdx(CurSectNo, _judgeDepthSection[0]);
								tagend = GetDepthIdx(CurSectNo, _judgeDepthSection[1]);
								if (tagst > tagend)
								{
									int t = tagend;
									tagend = tagst;
									tagst = t;
								}
							}
						}

						foreach (var itSect in SdtData.SdtFileData.SectData)
						{
							for (int i = 0; i < itSect.Points.Count; i++)
							{
								if (tagst == 0 && tagend == 0 || (i >= tagst && i <= tagend))
								{
									SdtData.judgePoint(itSect, i, judgeLiminal);
								}

							}
							SdtData.CalAllStandard(itSect);
						}
					}
					break;
				//单点后续算法
				case 3:
					{
						var sd = SdtData.SdtFileData.SectData[CurSectNo];
						
						// Same as case 0, but judgePoint also receives the stored _judgeSection
						// data.
						SdtData.judgePoint(sd, CurPointIdx, judgeLiminal, _judgeSection);
						SdtData.CalAllStandard(sd);
						break;
					}
				//多点后续算法
				case 4:
					{
						int tagst = 0;
						int tagend = 0;
						if (_judgeDepthSection.Count == 2)
						{
							if (_judgeDepthSection[0] > 0 && _judgeDepthSection[1] > 0)
							{
								tagst = GetDepthIdx(CurSectNo, _judgeDepthSection[0]);
								tagend = GetDepthIdx(CurSectNo, _judgeDepthSection[1]);
								if (tagst > tagend)
								{
									int t = tagend;
									tagend = tagst;
									tagst = t;
								}
							}
						}

						var sd = SdtData.SdtFileData.SectData[CurSectNo];
						for (int i = 0; i < sd.Points.Count; i++)
						{
							if (tagst == 0 && tagend == 0 || (i >= tagst && i <= tagend))
							{
								SdtData.judgePoint(sd, i, judgeLiminal, _judgeSection);
							}

						}
						SdtData.CalAllStandard(sd);
					}
					break;
				//全体后续算法
				case 5:
					{
						int tagst = 0;
						int tagend = 0;
						if (_judgeDepthSection.Count == 2)
						{
							if (_judgeDepthSection[0] > 0 && _judgeDepthSection[1] > 0)
							{
								tagst = GetDepthIdx(CurSectNo, _judgeDepthSection[0]);
								tagend = GetDepthIdx(CurSectNo, _judgeDepthSection[1]);
								if (tagst > tagend)
								{
									int t = tagend;
									tagend = tagst;
									tagst = t;
								}
							}
						}

						foreach (var itSect in SdtData.SdtFileData.SectData)
						{
							for (int i = 0; i < itSect.Points.Count; i++)
							{
								if (tagst == 0 && tagend == 0 || (i >= tagst && i <= tagend))
								{
									SdtData.judgePoint(itSect, i, judgeLiminal, _judgeSection);
								}

							}
							SdtData.CalAllStandard(itSect);
						}

					}

					break;

				// 当前质量点可疑
				case 10:
				// 当前质量点可用
				case 20:
				// 当前质量点可疑
				case 30:
					{
						var sd = SdtData.SdtFileData.SectData[CurSectNo];
						// The type value itself is passed as the judgement code.
						SdtData.judgePoint(sd, CurPointIdx, type);
						SdtData.CalAllStandard(sd);
					}
					break;
				// 当前质量点全部还原
				case 11:
					{
						//全部还原，并判为可用
						var sd = SdtData.SdtFileData.SectData[CurSectNo];

						for (int i = 0; i < sd.Points.Count; i++)
						{
							// Every point in the current section gets code 10, the same code as
							// type 10.
							SdtData.judgePoint(sd, i, 10);
						}
						SdtData.CalAllStandard(sd);
					}
					break;
				// 全体还原
				case 12:
					{
						foreach (var itSect in SdtData.SdtFileData.SectData)
						{
							for (int i = 0; i < itSect.Points.Count; i++)
							{
								SdtData.judgePoint(itSect, i, 10);
							}
							SdtData.CalAllStandard(itSect);
						}
					}
					break;
				case 6:
					break;
				case 7:
					break;
				case 8:
					break;
				case 9:
					break;
			}
		}
		/// <summary>
		/// 设置首波至点(声时)
		/// </summary>
		/// <param name="sectNo"></param>
		/// <param name="waveIdx"></param>
		/// <param name="pointTimeIdx"></param>
		/// <returns></returns>
		public bool SetFirstTime(int sectNo,int waveIdx,int pointTimeIdx)
        {
            // Returns false for an invalid section or point. The sample index is clamped to [0,
            // Data.Count - 1], so a 1200 index on 1000 samples becomes 999. FirstTime is then
            // recomputed by getT from the point list.
            var sectDatas = ListSectData;
            if (sectNo < 0 || sectDatas.Count <= sectNo || waveIdx < 0 || sectDatas[sectNo].Points.Count <= waveIdx)
                return false;
            var pt = sectDatas[sectNo].Points[waveIdx];
            pointTimeIdx = Math.Max(pointTimeIdx, 0);
            pointTimeIdx = Math.Min(pointTimeIdx, pt.Data.Count - 1);

            pt.FirstTimeIndex = pointTimeIdx;
            pt.FirstTime = CSDTAlgorithm.getT(sectDatas[sectNo].Points, waveIdx);
            //联动记录波幅时间
            if (UIParam.BVAJoint)
            {
                float firstTime = 0.0f;
                float fap = 0.0f;
                float sampleInterval = pt.SampleInterval;
                float delay = pt.Delay;

                var tempData = new List<float>();
                for (int i = 0; i < pt.Data.Count; i++)
                {
                    if (i < pt.FirstTimeIndex)
                    {
                        tempData.Add(0.0f);
                    }
                    else
                    {
                        tempData.Add(pt.Data[i]);
                    }

                }
                // Only firstTime is used from this call; fap is filled but not read.
                CSDTAlgorithm.judge(tempData.ToArray(), tempData.Count, sampleInterval, delay, SDTConstant.DefFreq, ref firstTime, ref fap);

                firstTime = Math.Max(firstTime, pt.FirstTime);
                firstTime = Math.Max(firstTime, 0.0f);
                SetAmpTime(sectNo, waveIdx, firstTime);


            }

            return true;


        }
		/// <summary>
		/// 设置首波至点(声时)
		/// </summary>
		/// <param name="sectNo"></param>
		/// <param name="waveIdx"></param>
		/// <param name="firstTime"></param>
		/// <returns></returns>
		public bool SetFirstTime(int sectNo, int waveIdx, float firstTime)
		{
			// The time is converted to a sample index by subtracting the point delay and dividing
			// by its sample interval. Example: 25 with delay 5 and interval 0.4 gives 20 / 0.4 =
			// 50. Math.Round uses round-half-to-even, so 2.5 samples becomes 2. The index is then
			// clamped to the data range.
			var sectDatas = ListSectData;
			if (sectNo < 0 || sectDatas.Count <= sectNo || waveIdx < 0 || sectDatas[sectNo].Points.Count <= waveIdx)
				return false;
			var pt = sectDatas[sectNo].Points[waveIdx];
			firstTime -= (float)pt.Delay;
			pt.FirstTimeIndex = (int)Math.Round(firstTime / (float)pt.SampleInterval);
			pt.FirstTimeIndex = Math.Max( 0, pt.FirstTimeIndex);
			pt.FirstTimeIndex = Math.Min( pt.Data.Count - 1, pt.FirstTimeIndex);
			pt.FirstTime = CSDTAlgorithm.getT(sectDatas[sectNo].Points, waveIdx);
			//联动记录波幅时间
			if (UIParam.BVAJoint)
			{
				float firstTimeTemp = 0.0f;
				float fap = 0.0f;
				float sampleInterval = pt.SampleInterval;
				float delay = pt.Delay;

				var tempData = new List<float>();
				for (int i = 0; i < pt.Data.Count; i++)
				{
					if (i < pt.FirstTimeIndex)
					{
						tempData.Add(0.0f);
					}
					else
					{
						tempData.Add(pt.Data[i]);
					}

				}
				// Same joint amplitude search as the index overload, on samples zeroed before the
				// new FirstTimeIndex.
				CSDTAlgorithm.judge(tempData.ToArray(), tempData.Count, sampleInterval, delay, SDTConstant.DefFreq, ref firstTimeTemp, ref fap);

				firstTimeTemp = Math.Max(firstTimeTemp, pt.FirstTime);
				firstTimeTemp = Math.Max(firstTimeTemp, 0.0f);
				SetAmpTime(sectNo,waveIdx, firstTimeTemp);
				

			}
			return true;
			
		}
		// 设置波幅时间(声时)
		public bool SetAmpTime(int sectNo, int waveIdx, int pointAmpIdx)
        {

            // Returns false for an invalid section or point; the index is clamped to [0,
            // Data.Count - 1].
            var sectDatas = ListSectData;
            if (sectNo < 0 || sectDatas.Count <= sectNo || waveIdx < 0 || sectDatas[sectNo].Points.Count <= waveIdx)
                return false;
            var pt = sectDatas[sectNo].Points[waveIdx];
            pointAmpIdx = Math.Max(pointAmpIdx, 0);
            pointAmpIdx = Math.Min(pointAmpIdx, pt.Data.Count - 1);
            // The time is computed from the clamped argument before it is stored as FirstAmpIndex;
            // both end up describing the same sample.
            pt.FirstAmpTime = CSDTAlgorithm.getTime(pt, pointAmpIdx);
            pt.FirstAmpIndex = pointAmpIdx;


           
            return true;
		}
        // 设置波幅时间(声时)
        public bool SetAmpTime(int sectNo, int waveIdx, float ampTime)
        {
            // The time becomes an index as in SetFirstTime: subtract the delay, divide by the
            // interval, round half to even.
            var sectDatas = ListSectData;
            if (sectNo < 0 || sectDatas.Count <= sectNo || waveIdx < 0 || sectDatas[sectNo].Points.Count <= waveIdx)
                return false;
            var pt = sectDatas[sectNo].Points[waveIdx];
            ampTime -= (float)pt.Delay;
            pt.FirstAmpIndex = (int)Math.Round(ampTime / (float)pt.SampleInterval);
            // The upper clamp runs before the lower one, so with empty Data the index ends at 0,
            // not -1.
            pt.FirstAmpIndex = Math.Min(pt.FirstAmpIndex, pt.Data.Count - 1);
            pt.FirstAmpIndex = Math.Max(pt.FirstAmpIndex, 0);
            pt.FirstAmpTime = CSDTAlgorithm.getTime(pt, pt.FirstAmpIndex);
            return true;
        }
		// 设置波幅高度
		public bool SetAmplitude(int sectNo, int waveIdx, float amplitude)
        {

            var sectDatas = ListSectData;
            if (sectNo < 0 || sectDatas.Count <= sectNo || waveIdx < 0 || sectDatas[sectNo].Points.Count <= waveIdx)
                return false;
            var points = sectDatas[sectNo].Points;

            var pt = points[waveIdx];

            



            return true;
        }
        // 曲线光滑
        public void CurveSmooth(ref List<float> data)
        {
            // Centered moving average over a window of UIParam.CurveSmooth samples, done in place;
            // data shorter than the window are left unchanged.
            if (data.Count() < UIParam.CurveSmooth) return;

            // Example: window 5 gives halfBandWidth 2 and smooths indexes 2 to Count - 3, each
            // from data[i - 2] to data[i + 2]; the two samples at each end stay as they are.
            // Because the average is written back in place, data[i - 1] and data[i - 2] are
            // already smoothed when data[i] is computed.
            int halfBandWidth = (UIParam.CurveSmooth - 1) / 2;
            int left = halfBandWidth;
            int right = data.Count - (UIParam.CurveSmooth + 1) / 2;
            for (int i = left; i < right; i++)
            {
                float amv = 0;
                for (int j = 0; j < UIParam.CurveSmooth; j++)
                {
                    amv += data[i - halfBandWidth + j];
                }
                data[i] = amv / UIParam.CurveSmooth;
            }
        }
        //还原信号，滤波参数和时间修正进行还原
        public void RecoverWave(int sectNo)
        {
            // An out-of-range section number is ignored. Samples and both indexes come back from
            // the backup copies; FirstTime and FirstAmpTime are not recomputed here, ModifyWave's
            // later timeAmend call does that.
            if (sectNo < 0 || sectNo >= ListSectData.Count)
                return;

            var sectDatas = ListSectData;
            var datas = sectDatas[sectNo].Points;
            for (int i = 0; i < sectDatas[sectNo].Points.Count; i++)
            {
                // Clear then AddRange keeps the same Data list object and refills it with the
                // backup samples.
                datas[i].Data.Clear();
                datas[i].Data.AddRange(datas[i].BackupData);
                datas[i].FirstAmpIndex = datas[i].BackupAmpIndex;
                datas[i].FirstTimeIndex = datas[i].BackupTimeIndex;
            }
        }
        /// <summary>
        /// Resets selection, per-section status and correction parameters to their starting state,
        /// so anything held in them before is discarded.
        /// </summary>
        private void initMember()
        {


            _opStatus = new CSdtOpStatus();
            _allOpStatus = new List<CSdtOpStatus>();
            _amendParam = new CSdtAmendParam();

            // 目前只支持一个Sect
            if (SdtData == null)
            {
                // With no data the selection holds depth 0, and the single per-section entry is
                // the current _opStatus object itself.
                CurSectNo = 0;
                SelectDepths.Clear();
                SelectDepths.Add(0.0f);

                allSectDepths.Clear();
                allSectDepths.Add(_opStatus);
            }
            else
            {
                CurSectNo = 0;
                SelectDepths.Clear();
                // Section 0 and every section in the loop below need at least one point, or
                // indexing Points[0] throws. The first point's depth is stored scaled by 0.001.
                SelectDepths.Add(ListSectData[CurSectNo].Points[0].SourDepth * 0.001f);

                var sectNum = ListSectInfo.Count;
                // One time amend per section, all 0.
                TimeAmend = new float[sectNum];

                allSectDepths.Clear();
                for (var i = 0; i < sectNum; ++i)
                {
                    var sectOpInfo = new CSdtOpStatus();
                    sectOpInfo.CurSectNo = i;
                    sectOpInfo.SelectDepths.Add(ListSectData[i].Points[0].SourDepth * 0.001f);
                    allSectDepths.Add(sectOpInfo);
                }

                // 缺省正归一化值
                int normalizeMin = 10000;
                foreach (var itSect in ListSectData)
                    normalizeMin = itSect.Points.Select(t1 => t1.Gain).Concat(new int[] { normalizeMin }).Min();
                UIParam.BGapNormalizedVal = normalizeMin;
            }
        }
		/// <summary>
		/// 时间轴修正
		/// </summary>
		/// <param name="sectNo"></param>
		private void timeAmend(int sectNo)
        {
            // Shifts every point of the section by TimeAmend[sectNo] / SampleInterval samples,
            // truncated, then recomputes both times from the current indexes. Example: amend 1.3
            // at interval 0.5 gives 2 samples.
            var sect = ListSectData;
            var datas = sect[sectNo].Points;
            float timeamend = TimeAmend[sectNo];
            var amendPointCnt = (int)(timeamend / SampleInterval);// 因为修正不是精确值，对应点数存在小数
            for (int j = 0; j < datas.Count; j++)
            {
                CSdtPointData point = datas[j];
                timeAmendPoint(ref point, amendPointCnt);
                point.FirstTime = CSDTAlgorithm.getT(datas, j);
                point.FirstAmpTime = CSDTAlgorithm.getTime(point, point.FirstAmpIndex);
            }
        }
		/// <summary>
		/// 单点时间轴修正
		/// </summary>
		/// <param name="points"></param>
		/// <param name="amendPointCnt"></param>
		private void timeAmendPoint(ref CSdtPointData points, int amendPointCnt)
        {
            // Keeps the sample count unchanged. A positive count k shifts samples toward index 0
            // and pads the end; a negative count shifts them the other way and pads the front with
            // the original first sample. A count of 0, or a point with a single sample and
            // positive k, changes nothing.
            if (amendPointCnt > 0)
            {
                int idx = 0;

                int oldCnt = points.Data.Count;
                int newCnt = oldCnt - 1;
                // The loop runs at most once because of the break. Example: 10 samples, k = 2: the
                // last sample is removed; 0.9 * D8, 0.9 * D7 and 0.9 * D6 are appended; then the
                // first 2 are removed. The result is D2..D8, 0.9D8, 0.9D7, 0.9D6, still 10
                // samples. When the back-reach would go below index 0, zeros are appended instead.
                for (; newCnt > 0; --oldCnt)
                {
                    float temp = points.Data[newCnt];
                    points.Data.RemoveAt(newCnt);
                    idx = newCnt - 1;
                    int endIdx = idx - amendPointCnt - (oldCnt - newCnt);
                    for (int i = idx; i > endIdx; --i)
                    {
                        if (endIdx < 0)
                            points.Data.Add(0);
                        else
                            points.Data.Add(points.Data[i] * 0.9f);
                    }
                    points.Data.RemoveRange(0, amendPointCnt);
                    break;
                }
            }
            else if (amendPointCnt < 0)
            {
                // Example with shift m = 2 on 6 samples: indexes 5, 4, 3 get D3, D2, D1, then
                // indexes 2 to 0 all get D0, giving D0 D0 D0 D1 D2 D3. When m is at least the
                // sample count, neither loop runs and the data stay as they are.
                for (int i = points.Data.Count -1; i > (-amendPointCnt); --i)
                {
                    points.Data[i] = points.Data[i + amendPointCnt];
                }

                for (int i = (-amendPointCnt); (i >= 0) && (i < points.Data.Count); --i)
                    points.Data[i] = points.Data[0];
            }
        }
		/// <summary>
		/// 按滤波器，对波形进行滤波
		/// </summary>
		/// <param name="sectNo"></param>
		private void filterWave(int sectNo)
        {
            // Low-pass filtering, when enabled, runs before high-pass; both work on each point's
            // Data list with the point's own sample interval.
            var sect = ListSectData;
            var datas = sect[sectNo].Points;
            for (int j = 0; j < datas.Count; j++)
            {
                CSdtPointData point = datas[j];
                if (DigitalFilter.IsLf)
                {
                     Algorithm.lowPassFilter(point.Data, point.SampleInterval, DigitalFilter.LfVal);

                }
                if (DigitalFilter.IsHf)
                {

                     Algorithm.highPassFilter(point.Data, point.SampleInterval, DigitalFilter.HfVal);

                }
            }
        }

		/// <summary>
		/// 保存操作
		/// </summary>
		public void SaveOperate()
        {
            // Should be called before an edit. It does nothing without data, when undo is
            // disabled, or while the backup view is shown. The new snapshot clears the redo list,
            // and the oldest undo entry is dropped once the count exceeds MaxOperateCnt.
            if (SdtData == null || !UIParam.UndoEnable)
                return;
            if (_isbakdatashow)
                return;
            try
            {
                COperateBuf tempBuf = new COperateBuf();

                // The selection is copied into a new list so later changes to SelectDepths do not
                // reach the snapshot.
                tempBuf.CurSelectDepths = new List<float>(SelectDepths);
                tempBuf.CurSectNo = CurSectNo;
                tempBuf.FileData = CSDTGlobal.Clone(SdtData.SdtFileData);
                tempBuf.AmendParam = CSDTGlobal.Clone(_amendParam);
                _undoDataBuf.Add(tempBuf);
                _redoDataBuf.Clear();
                if (_undoDataBuf.Count > MaxOperateCnt)
                {
                    _undoDataBuf.RemoveAt(0);
                }
            }
            catch (Exception er)
            {
                // Failures are only written to the console; a snapshot that failed part-way is not
                // added.
                Console.WriteLine(er.ToString());
            }
        }
		/// <summary>
		/// 恢复到原始数据
		/// </summary>
		public void RecoveryToBak()
        {
            // Toggles the backup view. Entering it pushes the current state onto the undo list,
            // resets the file data to its backup, and reinitializes selection and corrections.
            // Leaving it pushes the current state onto the redo list and restores the last undo
            // snapshot, like UndoOperate. Entering does not check UndoEnable; leaving does, and
            // needs a non-empty undo list.
            if (_isbakdatashow)
            {
                if (_undoDataBuf.Count == 0 || !UIParam.UndoEnable)
                    return;
                try
                {
                    COperateBuf tempBuf = new COperateBuf();
                    // The trim check runs before the push, so this list can briefly hold
                    // MaxOperateCnt + 1 entries.
                    if (_redoDataBuf.Count > MaxOperateCnt)
                    {
                        _redoDataBuf.RemoveAt(0);
                    }
                    tempBuf.CurSelectDepths = new List<float>(SelectDepths);
                    tempBuf.CurSectNo = CurSectNo;
                    tempBuf.FileData = CSDTGlobal.Clone(SdtData.SdtFileData);
                    tempBuf.AmendParam = CSDTGlobal.Clone(_amendParam);
                    _redoDataBuf.Add(tempBuf);

                    tempBuf = _undoDataBuf[_undoDataBuf.Count - 1];
                    SelectDepths = tempBuf.CurSelectDepths;
                    CurSectNo = tempBuf.CurSectNo;
                    // The stored file data are cloned again, so the restored state and the
                    // snapshot do not share objects.
                    SdtData.SdtFileData = CSDTGlobal.Clone(tempBuf.FileData);
                    _amendParam = CSDTGlobal.Clone(tempBuf.AmendParam);
                    _undoDataBuf.RemoveAt(_undoDataBuf.Count - 1);
                    _isbakdatashow = false;
                }
                catch (Exception er)
                {
                    Console.WriteLine(er.ToString());
                }
            }
            else
            {
                try
                {
                    COperateBuf tempBuf = new COperateBuf();
                    if (_undoDataBuf.Count > MaxOperateCnt)
                    {
                        _undoDataBuf.RemoveAt(0);
                    }
                    tempBuf.CurSelectDepths = new List<float>(SelectDepths);
                    tempBuf.CurSectNo = CurSectNo;
                    tempBuf.FileData = CSDTGlobal.Clone(SdtData.SdtFileData);
                    tempBuf.AmendParam = CSDTGlobal.Clone(_amendParam);
                    _undoDataBuf.Add(tempBuf);
                    SelectDepths = tempBuf.CurSelectDepths;
                    CurSectNo = tempBuf.CurSectNo;
                    SdtData.SdtFileData.RecoveryToBak();
                    _amendParam = new CSdtAmendParam();
                    // initMember replaces _amendParam and the selection again, so the assignments
                    // just above only hold until this call.
                    initMember();
                    _isbakdatashow = true;
                }
                catch (Exception er)
                {
                    Console.WriteLine(er.ToString());
                }
            }
        }
		/// <summary>
		/// 撤销操作
		/// </summary>
		public void UndoOperate()
        {
            // Refused when the undo list is empty, undo is disabled, or the backup view is shown.
            // The current state is first pushed onto the redo list, then the newest undo snapshot
            // is restored and removed.
            if (_undoDataBuf.Count == 0 || !UIParam.UndoEnable)
                return;
            if (_isbakdatashow)
                return;
            try
            {
                COperateBuf tempBuf = new COperateBuf();
                if (_redoDataBuf.Count > MaxOperateCnt)
                {
                    _redoDataBuf.RemoveAt(0);
                }
                tempBuf.CurSelectDepths = new List<float>(SelectDepths);
                tempBuf.CurSectNo = CurSectNo;
                tempBuf.FileData = CSDTGlobal.Clone(SdtData.SdtFileData);
                tempBuf.AmendParam = CSDTGlobal.Clone(_amendParam);
                _redoDataBuf.Add(tempBuf);

                tempBuf = _undoDataBuf[_undoDataBuf.Count - 1];
                // The snapshot's own selection list is reused, not copied; the snapshot is removed
                // just below, so nothing else holds it.
                SelectDepths = tempBuf.CurSelectDepths;
                CurSectNo = tempBuf.CurSectNo;
                SdtData.SdtFileData = CSDTGlobal.Clone(tempBuf.FileData);
                _amendParam = CSDTGlobal.Clone(tempBuf.AmendParam);
                _undoDataBuf.RemoveAt(_undoDataBuf.Count - 1);
            }
            catch (Exception er)
            {
                Console.WriteLine(er.ToString());
            }
        }
		/// <summary>
		/// 恢复操作
		/// </summary>
		public void RedoOperate()
        {
            // Mirror of UndoOperate: the current state goes onto the undo list, then the newest
            // redo snapshot is restored and removed. The undo list is trimmed before the push, not
            // after.
            if (_redoDataBuf.Count == 0 || !UIParam.UndoEnable)
                return;
            if (_isbakdatashow)
                return;
            try
            {
                COperateBuf tempBuf = new COperateBuf();
                if (_undoDataBuf.Count > MaxOperateCnt)
                {
                    _undoDataBuf.RemoveAt(0);
                }
                tempBuf.CurSelectDepths = new List<float>(SelectDepths);
                tempBuf.CurSectNo = CurSectNo;
                tempBuf.FileData = CSDTGlobal.Clone(SdtData.SdtFileData);
                tempBuf.AmendParam = CSDTGlobal.Clone(_amendParam);

                _undoDataBuf.Add(tempBuf);

                tempBuf = _redoDataBuf[_redoDataBuf.Count - 1];
                SelectDepths = tempBuf.CurSelectDepths;
                CurSectNo = tempBuf.CurSectNo;
                SdtData.SdtFileData = CSDTGlobal.Clone(tempBuf.FileData);
                _amendParam = CSDTGlobal.Clone(tempBuf.AmendParam);

                _redoDataBuf.RemoveAt(_redoDataBuf.Count - 1);
            }
            catch (Exception er)
            {
                Console.WriteLine(er.ToString());
            }

        }
		/// <summary>
		/// 获取撤销数据统计
		/// </summary>
		/// <returns></returns>
		public int GetUndoOpCnt()
        {
            // Count of snapshots UndoOperate can restore; with the trimming above this can reach
            // MaxOperateCnt + 1.
            return _undoDataBuf.Count;
        }
		/// <summary>
		/// 获取恢复数据统计
		/// </summary>
		/// <returns></returns>
		public int GetRedoOpCnt()
        {
            return _redoDataBuf.Count;
        }
		/// <summary>
		/// 复制操作
		/// </summary>
		/// <param name="sectNo">复制的测点所在截面</param>
		/// <param name="destDepth">目标深度序列</param>
		public void CopyOperate(int sectNo, List<float> destDepth)
        {
            // The buffer is cleared first, so an invalid section or missing data leaves it empty.
            // Depths are matched exactly (within 0.00001) through DepthTransIdx; unmatched depths
            // are skipped, and copied points keep the order of destDepth.
            _copyBuf.Points.Clear();
            if (SdtData == null || sectNo < 0 || sectNo >= ListSectData.Count)
                return;

            var sect = ListSectData[sectNo];
            var idxs = DepthTransIdx(sectNo, destDepth);
            _copyBuf.Points = new List<CSdtPointData>();
            foreach (var it in from it in idxs select CSDTGlobal.Clone(sect.Points[it]))
            {
                _copyBuf.Points.Add(it);
            }
        }
		/// <summary>
		/// 粘贴
		/// </summary>
		/// <param name="sectNo">截面号</param>
		/// <param name="startDepth">起始深度</param>
		/// <param name="cnt">条目数</param>
		public void PastePointData(int sectNo, float startDepth, int cnt)
        {
            // Places the copied points at successive depths startDepth, startDepth + gap, and so
            // on, where gap is Gap / 1000 rounded to 3 decimals. A point at an existing depth
            // replaces that point but keeps its depth. Otherwise it is inserted near the index
            // FindPasteIdx returns. cnt 0 pastes every copied point; a positive cnt limits the
            // count. Point indexes are not renumbered here.
            if (_copyBuf.Points.Count <= 0)
            {
                return;
            }
            var sect = ListSectData[sectNo];
            // Example: Gap 250 gives a step of 0.25.
            float gap = (float)Math.Round(Gap / 1000.0f, 3);// 采样间距
            int idx = 0;
            float curPasteDepth = startDepth;
            int pastecnt = 0;
            foreach (var point in _copyBuf.Points)
            {
                if (cnt != 0)
                {
                    // The post-increment lets exactly cnt points through: the check fails on the
                    // (cnt + 1)th point.
                    if (pastecnt++ >= cnt)
                        break;
                }
                if (FindPasteIdx(sectNo, curPasteDepth, ref idx))
                {
                    CSdtPointData p = CSDTGlobal.Clone(point);
                    p.SourDepth = sect.Points[idx].SourDepth;
                    sect.Points[idx] = p;
                }
                else
                {
                    CSdtPointData p = CSDTGlobal.Clone(point);
                    p.SourDepth = curPasteDepth;
                    if (idx != 0 && idx != sect.Points.Count - 1)
                    {
                        if (idx > 0 || idx < sect.Points.Count - 1)
                        {
                            sect.Points.Insert(idx + 1, p);
                        }
                    }
                    if (idx == sect.Points.Count - 1)
                    {
                        sect.Points.Add(p);
                    }
                    if (idx == 0)
                    {
                        sect.Points.Insert(0, p);
                    }
                }
                // Rounding each step to 3 decimals stops float error from piling up, so later
                // depths still match exactly in FindPasteIdx.
                curPasteDepth =(float)Math.Round(curPasteDepth + gap,3);
            }
        }
		/// <summary>
		/// 插入操作
		/// </summary>
		/// <param name="sectNo">截面号</param>
		/// <param name="startDepth">起始深度</param>
		public void InsertPointData(int sectNo, float startDepth)
        {
            // Inserts the copied points as a block at startDepth, pushing deeper points down by
            // block size times gap, and adds the same amount to HoleDepth. Example: depths 3.0,
            // 2.5, 2.0, gap 0.5, start 2.5, one copied point: the new point gets 3.0; the exact
            // match is at index 1; point 0 moves to 3.5; insertion at 1 gives 3.5, 3.0, 2.5, 2.0.
            if (_copyBuf.Points.Count == 0)
                return;
            var sect = ListSectData[sectNo];
            float gap = (float)Math.Round(Gap / 1000.0f, 3);// 采样间距
            var sPoints = CSDTGlobal.Clone(_copyBuf.Points);
            int idx = 0;
            float curPasteDepth = startDepth;
            for (int i = 0; i < sPoints.Count; i++)
            {
                // New depths run upward from startDepth, and the reverse puts the deepest first,
                // matching the decreasing order the Find methods expect.
                sPoints[i].SourDepth = curPasteDepth + (i + 1) * gap;
                sPoints[i].Effectived = true;
            }
            sPoints.Reverse();

            if (FindInsertIdx(sectNo, curPasteDepth, ref idx))
            {

                if (idx == 0)
                {
                    sect.Points.InsertRange(0, sPoints);

                }
                else
                {
                    // Only points before idx, the deeper ones, move; points from idx on keep their
                    // depths.
                    for (int i = idx - 1; i >= 0; --i)
                    {
                        sect.Points[i].SourDepth =(float) Math.Round(sect.Points[i].SourDepth + sPoints.Count * gap,3);

                    }
                    sect.Points.InsertRange(idx, sPoints);
                }
            }
            else
            {
                if (idx != 0 && idx != sect.Points.Count - 1)
                {
                    if (idx > 0 || idx < sect.Points.Count - 1)
                    {
                        for (int i = idx - 1; i >= 0; --i)
                        {
                            sect.Points[i].SourDepth =(float) Math.Round(sect.Points[i].SourDepth + sPoints.Count * gap,3);
                        }
                        sect.Points.InsertRange(idx, sPoints);
                    }
                }
                if (idx == sect.Points.Count - 1)
                {
                    sect.Points.InsertRange(0, sPoints);
                }
                // idx 0 also covers an empty section and a depth below the last point. Every
                // existing point then moves deeper, and the new points, renumbered deepest first,
                // are appended at the end.
                if (idx == 0)
                {
                    foreach (var itPoint in sect.Points)
                    {
                        itPoint.SourDepth = (float)Math.Round(itPoint.SourDepth + sPoints.Count * gap,3);
                    }
                    for (int i = 0; i < sPoints.Count; i++)
                    {
                        sPoints[i].SourDepth = curPasteDepth + (sPoints.Count - i) * gap;
                    }
                    sect.Points.AddRange(sPoints);
                }
            }
            PrjCfg.JobInfo.HoleDepth += sPoints.Count * gap;
            // Insertions change positions, so Index is rewritten to match list order.
            ResetPointIndex(ref sect.Points);
        }
		/// <summary>
		/// 删除操作
		/// </summary>
		/// <param name="sectNo">截面号</param>
		/// <param name="depthList">删除深度集合</param>
		public void DeletePointData(int sectNo, List<float> depthList)
        {
            // Each deleted depth must match a point exactly. Removing it moves every deeper point
            // up by one gap and lowers HoleDepth by one gap. Example: 3.0, 2.5, 2.0 minus 2.5
            // gives 2.5, 2.0. The list is walked from its end, and because each removal shifts the
            // deeper depths, later entries are matched against the updated depths. Indexes are
            // renumbered before and after.
            CSdtSectData sect = SdtData.SdtFileData.SectData[sectNo];
            if (sect.Points.Count == 0)
                return;
            float gap = (float)Math.Round(Gap / 1000.0f, 3);// 采样间距
            ResetPointIndex(ref sect.Points);
            for (int i = depthList.Count - 1; i >= 0; --i)
            {
                int idx = 0;
                if (FindDeleteIdx(sectNo, depthList[i], ref idx))
                {
                    sect.Points.RemoveAt(idx);
                    for (int j = idx - 1; j >= 0; --j)
                    {
                        sect.Points[j].SourDepth = (float)Math.Round(sect.Points[j].SourDepth - gap,3);
                    }
                    PrjCfg.JobInfo.HoleDepth -= gap;
                }
            }
            ResetPointIndex(ref sect.Points);
        }
		/// <summary>
		/// 删除操作
		/// </summary>
		/// <param name="sectNo">截面号</param>
		/// <param name="depthList">删除点集</param>
		public void DeletePointDataWithoutUp(int sectNo, List<float> depthList)
        {
            // Removes only the first point that matches each depth; neighbouring depths, HoleDepth
            // and Index are left as they are.
            var itSect = SdtData.SdtFileData.SectData[sectNo]; ;
            if (itSect.Points.Count == 0)
                return;
            foreach (var depth in depthList)
            {
                foreach (var point in from point in itSect.Points where CSDTGlobal.EqualSingle(point.SourDepth, depth) select point)
                {
                    itSect.Points.Remove(point);
                    // The break is required: removing from the list while the query enumerates it
                    // would make the next enumeration step throw InvalidOperationException.
                    break;
                }
            }
        }
		/// <summary>
		/// 反向操作
		/// </summary>
		/// <param name="sectNo">截面号</param>
		/// <param name="depthList">反向点列表</param>
		public void ReversePointData(int sectNo, List<float> depthList)
        {
            // Negates every sample of the first point matching each listed depth; depths with no
            // match are ignored.
            var itSect = SdtData.SdtFileData.SectData[sectNo]; ;
            if (itSect.Points.Count == 0)
                return;
            foreach (var depth in depthList)
            {
                foreach (var point in from point in itSect.Points where CSDTGlobal.EqualSingle(point.SourDepth, depth) select point)
                {
                    for (int i = 0; i < point.Data.Count; ++i)
                    {
                        point.Data[i] *= -1;
                    }
                    break;
                }



            }
        }
		/// <summary>
		/// 对所有测点数据取负
		/// </summary>
		/// <param name="sectNo"></param>
		public void ReverseAllPointData(int sectNo)
        {
            // Negates every sample of every point in the section; calling it twice gives the
            // original data back.
            var itSect = SdtData.SdtFileData.SectData[sectNo]; ;
            if (itSect.Points.Count == 0)
                return;
            foreach (var point in itSect.Points)
            {
                for (int i = 0; i < point.Data.Count; ++i)
                {
                    point.Data[i] *= -1;
                }
            }
        }
		/// <summary>
		/// 清零
		/// </summary>
		/// <param name="sectNo"></param>
		/// <param name="depthList"></param>
		public void CleanPointData(int sectNo, List<float> depthList)
        {
            // Zeroes the samples of the points matched exactly through DepthTransIdx; the points
            // themselves and their depths stay in place.
            var sect = SdtData.SdtFileData.SectData[sectNo];
            if (sect.Points.Count == 0)
                return;
            var idxs = DepthTransIdx(sectNo, depthList);
            foreach (var it in from it in idxs select sect.Points[it])
            {
                for (int i = 0; i < it.Data.Count; ++i)
                {
                    it.Data[i] = 0;
                }
            }
        }
		/// <summary>
		/// 深度集合转换为测试点集
		/// </summary>
		/// <param name="sectNo"></param>
		/// <param name="listDepth"></param>
		/// <returns></returns>
		private List<int> DepthTransIdx(int sectNo, List<float> listDepth)
        {
            // For each depth, takes the first point whose SourDepth is within 0.00001 of it.
            // Unmatched depths add nothing, and a repeated depth adds the same index twice.
            var sect = ListSectData[sectNo];
            var idxs = new List<int>();
            foreach (var depth in listDepth)
            {

                for (int i = 0; i < sect.Points.Count; ++i)
                {
                    if (Math.Abs(depth - sect.Points[i].SourDepth) < 0.00001)
                    {
                        idxs.Add(i);
                        break;
                    }
                }
            }
            return idxs;

        }
		/// <summary>
		/// 重设测点下标
		/// </summary>
		/// <param name="points"></param>
		private void ResetPointIndex(ref List<CSdtPointData> points)
        {
            // Makes each point's Index equal to its position in the list.
            for (int i = 0; i < points.Count; ++i)
            {
                points[i].Index = i;
            }
        }

		/// <summary>
		/// 查找删除点坐标
		/// </summary>
		/// <param name="sectNo">截面号</param>
		/// <param name="destDepth">目标深度</param>
		/// <param name="idx">返回点下标</param>
		/// <returns></returns>
		private bool FindDeleteIdx(int sectNo, float destDepth, ref int idx)
        {

            // Returns true with the point's index only on an exact depth match. Otherwise idx
            // tells where the depth would fall: i + 1 between points i and i + 1 (point i deeper),
            // Count below the last point, -1 above the first, and 0 for an empty section.
            // DeletePointData only uses the true case.
            var sect = SdtData.SdtFileData.SectData[sectNo];
            if (sect.Points.Count == 0)
            {
                idx = 0;
                return false;
            }
            int i = 0;
            // 查找精确匹配点
            for (i = 0; i < sect.Points.Count; i++)
            {
                if (CSDTGlobal.EqualSingle(sect.Points[i].SourDepth, destDepth))
                {
                    idx = i;
                    return true;
                }
                if (i < sect.Points.Count - 1)
                {
                    // The test points[i] > dest > points[i + 1] assumes depth decreases along the
                    // list.
                    if (CSDTGlobal.GreaterSingle(sect.Points[i].SourDepth, destDepth) && CSDTGlobal.GreaterSingle(destDepth, sect.Points[i + 1].SourDepth))
                    {
                        idx = i + 1;
                        return false;
                    }
                }
            }
            if (sect.Points.Count == i)
            {
                if (CSDTGlobal.GreaterSingle(sect.Points.Last().SourDepth, destDepth))
                {
                    idx = sect.Points.Count;
                    return false;
                }
                else if (CSDTGlobal.GreaterSingle(destDepth, sect.Points.First().SourDepth))
                {
                    idx = -1;
                    return false;
                }
            }
            return false;
        }
		/// <summary>
		/// 查找插入位置
		/// </summary>
		/// <param name="sectNo"></param>
		/// <param name="destDepth"></param>
		/// <param name="idx"></param>
		/// <returns>
		/// true存在
		/// false不存在
		/// </returns>
		private bool FindInsertIdx(int sectNo, float destDepth, ref int idx)
        {

            // Same search as FindDeleteIdx, but the misses map differently: between points i and i
            // + 1 gives i + 1, above the first point gives Count - 1, below the last gives 0, and
            // any other miss gives 0. InsertPointData branches on these values.
            var sect = SdtData.SdtFileData.SectData[sectNo];
            if (sect.Points.Count == 0)
            {
                idx = 0;
                return false;
            }
            int i = 0;
            // 查找精确匹配点
            for (i = 0; i < sect.Points.Count; i++)
            {
                if (CSDTGlobal.EqualSingle(sect.Points[i].SourDepth, destDepth))
                {
                    idx = i;
                    return true;
                }
                if (i < sect.Points.Count - 1)
                {
                    if (CSDTGlobal.GreaterSingle(sect.Points[i].SourDepth, destDepth) && CSDTGlobal.GreaterSingle(destDepth, sect.Points[i + 1].SourDepth))
                    {
                        idx = i + 1;
                        return false;
                    }
                }

            }
            if (sect.Points.Count == i)
            {
                if (CSDTGlobal.GreaterSingle(destDepth, sect.Points.First().SourDepth))
                {
                    idx = sect.Points.Count - 1;
                    return false;
                }
                else if (CSDTGlobal.GreaterSingle(sect.Points.Last().SourDepth, destDepth))
                {
                    idx = 0;
                    return false;
                }
            }
            idx = 0;
            return false;
        }
		/// <summary>
		/// 查找粘贴位置
		/// </summary>
		/// <param name="sectNo"></param>
		/// <param name="destDepth"></param>
		/// <param name="idx"></param>
		/// <returns>
		/// true存在
		/// false不存在
		/// </returns>
		private bool FindPasteIdx(int sectNo, float destDepth, ref int idx)
        {

            // Like FindInsertIdx, except that a depth between points i and i + 1 gives i, so
            // PastePointData inserts at i + 1. Above the first point gives 0, below the last gives
            // Count - 1, and any other miss gives 0.
            var sect = SdtData.SdtFileData.SectData[sectNo];
            if (sect.Points.Count == 0)
            {
                idx = 0;
                return false;
            }
            int i = 0;
            // 查找精确匹配点
            for (i = 0; i < sect.Points.Count; i++)
            {
                if (CSDTGlobal.EqualSingle(sect.Points[i].SourDepth, destDepth))
                {
                    idx = i;
                    return true;
                }
                if (i < sect.Points.Count - 1)
                {
                    if (CSDTGlobal.GreaterSingle(sect.Points[i].SourDepth, destDepth) && CSDTGlobal.GreaterSingle(destDepth, sect.Points[i + 1].SourDepth))
                    {
                        idx = i;
                        return false;
                    }
                }
            }
            if (sect.Points.Count == i)
            {
                if (CSDTGlobal.GreaterSingle(destDepth, sect.Points.First().SourDepth))
                {
                    idx = 0;
                    return false;
                }
                else if (CSDTGlobal.GreaterSingle(sect.Points.Last().SourDepth, destDepth))
                {
                    idx = sect.Points.Count - 1;
                    return false;
                }
            }
            idx = 0;
            return false;
        }
		/// <summary>
		/// 获取选中(@listDepth中最后一个)测试点下标
		/// </summary>
		/// <param name="sectNo">截面号</param>
		/// <param name="listDepth">深度集合</param>
		/// <returns>返回下标,若找不到则为负数</returns>
		public int GetDepthIdx(int sectNo, List<float> listDepth)
        {
            // An empty list gives 0, not -1; a section number past the end gives -1. Only the last
            // depth is used. A point matches when its depth / 1000 lies within half a gap of it,
            // and the last matching point wins. Example: Gap 250 gives a half gap of 0.125, so
            // depth 2.0 matches SourDepth 2100 (2.1) but not 2200.
            if (!listDepth.Any())
                return 0;
            float depth = listDepth.Last();
            int ret = -1;
            float gap = Gap / 1000;//换算单位  采样间距
            if (sectNo >= ListSectData.Count)
                return ret;
            var points = ListSectData[sectNo].Points;
            for (int j = 0; j < points.Count; j++)
            {
                if (depth - points[j].SourDepth / 1000 <= gap / 2 &&
                   points[j].SourDepth / 1000 - depth < gap / 2)
                {
                    ret = j;
                }
            }
            return ret;
        }
		/// <summary>
		/// 获取测试点下标
		/// </summary>
		/// <param name="sectNo">截面号</param>
		/// <param name="depth">深度</param>
		/// <returns>返回下标,若找不到则为负数</returns>
		public int GetDepthIdx(int sectNo, float depth)
        {

            // Works like the list overload but widens the half-gap window by 0.01 and returns the
            // first match. It returns -1 early when depth is below the first point's depth / 1000
            // minus half a gap. An empty section throws on points[0].
            float depthtemp = depth;
            int ret = -1;
            float gap = Gap / 1000;//换算单位  采样间距
            var points = ListSectData[sectNo].Points;
            float firstDepth = points[0].SourDepth / 1000 - gap / 2;//第一个点的深度
            if (depthtemp < firstDepth)
                return ret;
            for (int j = 0; j < points.Count; j++)
            {
                if (depthtemp - points[j].SourDepth / 1000 <= gap / 2 + 0.01 &&
                   points[j].SourDepth / 1000 - depthtemp < gap / 2 + 0.01)
                {
                    ret = j;
                    break;
                }
            }
            return ret;
        }
		/// <summary>
		/// 获取理论首点深度
		/// </summary>
		/// <param name="sectNo"></param>
		/// <returns></returns>
		public float GetTheoreticTopDepth(int sectNo)
        {
            // Returns the first point's rounded depth modulo Gap, divided by 1000. Example:
            // SourDepth 12340, Gap 250: 12340 % 250 = 90, giving 0.09. Gap is truncated to int, so
            // it must be at least 1 or the modulus throws DivideByZeroException. An empty section
            // gives 0.
            var ptList = ListSectData[sectNo].Points;
            if (ptList.Count == 0)
                return 0;
            int gap = (int)Gap;
            int rdepth = (int)Math.Round(ptList[0].SourDepth);
            float delt = 1.0f * (rdepth % gap) / 1000;
            return delt;
        }
		/// <summary>
		/// 设置选中测点
		/// </summary>
		/// <param name="sectNo"></param>
		/// <param name="pointIdx"></param>
		public void SetCurSelectIdx(int sectNo, int pointIdx)
        {

            // Replaces the selection with a single depth. A valid point gives its SourDepth as
            // stored, without the 0.001 scaling initMember applies. A bad point index gives
            // HoleDepth, and a bad section gives 0.
            float depth = 0.0f;
            if (sectNo >= 0 && sectNo < ListSectData.Count)
            {
                if (pointIdx < 0 || pointIdx >= ListSectData[sectNo].Points.Count)
                {
                    depth = PrjCfg.JobInfo.HoleDepth;
                }
                else
                {
                    depth = ListSectData[sectNo].Points[pointIdx].SourDepth;
                }
            }
            else
            {
                depth = 0.0f;
            }

            SelectDepths.Clear();
            SelectDepths.Add(depth);
        }
		/// <summary>
		/// 在选中集判断是否存在某个测点
		/// </summary>
		/// <param name="depth"></param>
		/// <param name="listDepth"></param>
		/// <returns></returns>
		public int FindDepthInSelect(float depth, List<float> listDepth)
        {
            // Each list entry is rounded to 2 decimals and matches when it is within 0.01 of
            // depth. Example: entry 1.496 rounds to 1.5 and matches depth 1.5. Returns the first
            // matching position, or -1.
            int idx = -1;//没有在选中集中
            for (int i = 0; i < listDepth.Count; i++)
            {
                if (Math.Abs(depth - (float)Math.Round(listDepth[i], 2)) < 0.01)
                {
                    idx = i; //在选中集中
                    break;
                }
            }
            return idx;
        }
		/// <summary>
		/// 格式化深度
		/// </summary>
		/// <param name="sectNo"></param>
		/// <param name="sourDepth"></param>
		/// <returns></returns>
		public float FormatDepth(int sectNo, float sourDepth)
        {
            // Snaps a depth to the grid depth, depth - gap, depth - 2 * gap, and so on, where
            // depth is the test depth / 1000. Values above the grid clamp to its top, values below
            // the theoretical top point clamp to that. Example: test depth 10000, Gap 250: step
            // 0.25, top point 0, 41 grid steps; 9.6 snaps to 9.5. If no grid step matches, the
            // result stays 0. The result is rounded to 3 decimals.
            float retDepth = 0.0f;
            float gap = Gap / 1000;//换算单位  采样间距
            float depth = SdtData.CalTestDepth() / 1000.0f;
            var points = ListSectData[sectNo].Points;
            int rdepth = (int)Math.Round(depth * 1000);
            int rgap = (int)Math.Round(Gap);
            float theoreticTopDepth = 0.0f;  // 理论上最上面一个点的深度

            theoreticTopDepth = rdepth % rgap;
            theoreticTopDepth /= 1000;
            int gapCnt = rdepth / rgap + 1;
            if (sourDepth > depth)
            {
                retDepth = depth;
            }
            else if (sourDepth < theoreticTopDepth)
            {
                retDepth = theoreticTopDepth;
            }
            else
            {
                for (int i = 0; i < gapCnt; i++)
                {
                    float tmpDepth = depth - i * gap;
                    if (sourDepth - tmpDepth <= gap / 2 && tmpDepth - sourDepth < gap / 2)
                    {
                        retDepth = tmpDepth;
                        break;
                    }

                }

            }
            retDepth = (float)Math.Round(retDepth, 3);
            return retDepth;
        }
		/// <summary>
		/// 获取测点数据最大值
		/// </summary>
		/// <param name="sectNo"></param>
		/// <returns></returns>
		public float GetSectDataMax(int sectNo)
        {
            // Largest absolute sample over all points of the section, never below 0. A point with
            // no samples makes Min throw InvalidOperationException.
            float dataMax = 0.0f;

            foreach (var point in ListSectData[sectNo].Points)
            {
                float max = Math.Max(Math.Abs(point.Data.Min()), Math.Abs(point.Data.Max()));
                if (dataMax < max)
                {
                    dataMax = max;
                }
            }
            return dataMax;
        }
		/// <summary>
		/// 获取归一化处理前 测点数据最大值
		/// </summary>
		/// <param name="sectNo"></param>
		/// <returns></returns>
		public float GetSectDataNormalizedMax(int sectNo)
        {
            // Each point's peak absolute sample is rescaled by BGapNormalizedVal / Gain, and the
            // result is never below 1. Example: peak 500, normalized value 800, gain 1600 gives
            // 250.
            float dataMax = 1.0f;
            for (int j = 0; j < ListSectData[sectNo].Points.Count; j++)
            {
                float max = Math.Max(Math.Abs(ListSectData[sectNo].Points[j].Data.Min()), Math.Abs(ListSectData[sectNo].Points[j].Data.Max()));
                max = max * UIParam.BGapNormalizedVal / ListSectData[sectNo].Points[j].Gain;
                if (dataMax < max)
                {
                    dataMax = max;
                }
            }
            return dataMax;
        }


        /// <summary>
        /// 读取配置文件
        /// </summary>
        /// <param name="localCfg"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private static bool readCfgFile(out CSDTLocalCfg localCfg, string fileName)
        {
            // Deserializes the config through CfgBinder and requires its Version to equal
            // SDTConstant.LocalCfgFileVer. Any failure, including a wrong type (the cast gives
            // null and the Version read throws) or a version mismatch, closes the stream, deletes
            // the file, and returns a new default config with false. A missing file gives null and
            // false.
            if (!File.Exists(fileName))
            {
                localCfg = null;
                return false;
            }
            FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);

            try
            {
                IFormatter formatter = new BinaryFormatter { Binder = new CfgBinder() };

                localCfg = formatter.Deserialize(fs) as CSDTLocalCfg;
                fs.Close();
                if (localCfg.Version != SDTConstant.LocalCfgFileVer)
                {
                    throw new Exception("配置文件版本不正确");
                }

            }
            catch (System.Exception)
            {
                fs.Close();
                File.Delete(fileName);
                localCfg = new CSDTLocalCfg();
                return false;
            }

            return true;
        }
        /// <summary>
        /// 配置文件只还原本地配置自身的类型
        /// </summary>
        private sealed class CfgBinder : SerializationBinder
        {
            /// <summary>
            /// Only these types can be bound; they cover the config object graph, including the
            /// color values stored in it.
            /// </summary>
            private static readonly Type[] CfgTypes = { typeof(CSDTLocalCfg), typeof(CSdtUIParam), typeof(CSdtLockedParam), typeof(CSdtLockedItem), typeof(System.Drawing.Color) };

            /// <summary>
            /// Matches the full type name only and ignores the assembly name. Any other name throws
            /// SerializationException, which readCfgFile catches, so the file is deleted and
            /// defaults are used.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                return CfgTypes.FirstOrDefault(t => t.FullName == typeName) ?? throw new SerializationException("配置文件含有不允许的类型 " + typeName);
            }
        }
        /// <summary>
        /// 写入配置文件
        /// </summary>
        /// <param name="localCfg"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private static bool saveCfgFile(CSDTLocalCfg localCfg, string fileName)
        {

            // FileMode.Create overwrites any existing file. On failure a message box is shown and
            // false is returned; the file may then be left partly written.
            try
            {
                IFormatter formatter = new BinaryFormatter();

                using (FileStream s1 = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                {
                    formatter.Serialize(s1, localCfg);
                }
            }
            catch (Exception er)
            {
                MessageBox.Show("保存配置文件异常" + er.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;



        }
    }
}
