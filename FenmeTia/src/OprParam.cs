/*
 * Moves sonic-test channel data between memory and disk: raw waveform samples as packed 32-bit
 * floats, and whole test records as XML. ReadSdtPointData pulls a run of floats from a byte offset
 * into one point's Data list and cleans out NaN and out-of-range values. SavePointData writes
 * every point of every section back to back in that same float layout, so a point's offset is the
 * sum of the earlier point lengths times four. SaveNewSdsFile and SaveNewSdtFile build the same
 * configuration tree from one CSdtFileData. They differ only in how points nest under a section
 * and how Delay is formatted. No method keeps state between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace FenmeTia
{
    /// <summary>
    /// Offers protected load and save helpers to derived classes; each method takes the path and
    /// data it works on as arguments.
    /// </summary>
    public class OprParam
    {
        [NonSerialized] protected XmlDocument Xml;


        /// <summary>
        /// 读取声测通道文件
        /// </summary>
        /// <param name="file">文件名</param>
        /// <param name="data">读取位置</param>
        /// <param name="len">长度（个）</param>
        /// <param name="seek">起始位置</param>
        protected void ReadSdtPointData(string file, ref CSdtPointData data, int len, long seek)
        {
            // The stream is opened read-only with FileShare.Read, so other readers can have the
            // file open at the same time. It is closed on the success path and on the short-read
            // path below.
            var fileStream = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read);
            // len counts float samples, not bytes, and each sample takes four bytes, so len = 256
            // needs a 1024-byte buffer.
            var bytes = new byte[len * 4];
            // seek is an absolute byte offset from the start of the file, not a sample index. To
            // reach the third 256-sample point in a file written by SavePointData, pass 2 * 256 *
            // 4 = 2048.
            fileStream.Seek(seek, SeekOrigin.Begin);
            var readLen = fileStream.Read(bytes, 0, len * 4);
            // If fewer bytes come back than requested, for example because seek lies near the end
            // of the file, nothing is added to data. The stream is closed before the
            // ArgumentException is thrown.
            if (readLen != len * 4)
            {
                fileStream.Close();
                throw new ArgumentException("数据文件异常", @"NULL");
            }
            // Steps four bytes at a time and decodes each group with BitConverter in the machine's
            // byte order, the same order SavePointData uses when writing.
            for (var i = 0; i < len * 4; i += 4)
            {
                var val = BitConverter.ToSingle(bytes, i);
                // NaN becomes 0, and anything beyond plus or minus SDTConstant.MaxPointVal is
                // clamped to that bound; infinities fall into the clamp branches too. If
                // MaxPointVal were 100, a stored 250 would read as 100 and -300 as -100.
                if (float.IsNaN(val))
                {
                    val = 0;
                }
                else if (val > SDTConstant.MaxPointVal)
                {
                    val = SDTConstant.MaxPointVal;
                }
                else if (val < SDTConstant.MaxPointVal * -1)
                {
                    val = SDTConstant.MaxPointVal * -1;
                }
                // Samples are appended and data.Data is not cleared first, so calling this twice
                // for the same point doubles its length.
                data.Data.Add(val);
            }
            fileStream.Close();
        }


        /// <summary>
        /// Writes the file from scratch: points are written in section order, then point order,
        /// with no header, counts or separators between them.
        /// </summary>
        protected void SavePointData(string file, CSdtFileData sdt)
        {
            // Any existing file at this path is replaced rather than appended to.
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            var fileStream = File.Create(file);
            // No lengths are stored, so a reader must know each point's sample count from
            // elsewhere to work out seek and len for ReadSdtPointData. A section of two 512-sample
            // points puts the second point at byte 2048.
            foreach (var sect in sdt.SectData)
            {
                foreach (var data in sect.Points)
                {
                    // Uses one buffer per point, four bytes per float; an empty Data list gives a
                    // zero-length write.
                    var bytes = new byte[data.Data.Count * 4];
                    for (var i = 0; i < data.Data.Count; i++)
                    {
                        // GetBytes returns the float in machine byte order, which matches
                        // BitConverter.ToSingle in ReadSdtPointData.
                        var buff = BitConverter.GetBytes(data.Data[i]);
                        Array.Copy(buff, 0, bytes, i * 4, 4);
                    }
                    fileStream.Write(bytes, 0, data.Data.Count * 4);
                }
            }
            fileStream.Close();
        }

        protected void SaveNewSdsFile(CSdtFileData sdt, string file)
        {
            // The target is first overwritten with an XML declaration and an empty sds root. It is
            // then reloaded so the tree can be built with XmlDocument and saved over the same path
            // at the end.
            var xmlTextWriter = new XmlTextWriter(file, System.Text.Encoding.UTF8);
            xmlTextWriter.WriteStartDocument();
            xmlTextWriter.WriteStartElement("sds");
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndDocument();
            xmlTextWriter.Close();
            var xmlDoc = new XmlDocument();
            xmlDoc.Load(file);
            var xmlRoot = xmlDoc.DocumentElement;
            //--fileInfo节点
            var xmlElement1 = xmlDoc.CreateElement("fileInfo");
            // fileInfo copies the five identity strings as they are.
            var fileInfo = sdt.SdtCfg.FileInfo;
            xmlElement1.AppendChild(xmlDoc.CreateElement("fileType")).InnerText = fileInfo.FileType;
            xmlElement1.AppendChild(xmlDoc.CreateElement("fileVer")).InnerText = fileInfo.FileVer;
            xmlElement1.AppendChild(xmlDoc.CreateElement("softName")).InnerText = fileInfo.SoftName;
            xmlElement1.AppendChild(xmlDoc.CreateElement("softVersion")).InnerText = fileInfo.SoftVersion;
            xmlElement1.AppendChild(xmlDoc.CreateElement("fpgaVersion")).InnerText = fileInfo.FpgaVersion;
            xmlRoot.AppendChild(xmlElement1);
            //--prjCfg节点
            var xmlElement2 = xmlDoc.CreateElement("prjCfg");
            // jobInfo element names are written as they stand; for example, aperture and aperture2
            // carry PileD and PileD2.
            var xmlJobInfo = xmlDoc.CreateElement("jobInfo");
            var jobInfo = sdt.SdtCfg.PrjCfg.JobInfo;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("prjName")).InnerText = jobInfo.PrjName;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("namber")).InnerText = jobInfo.Namber;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("serialNo")).InnerText = jobInfo.SerialNo;
            // Concatenating with the empty string turns numeric and enum values into text through
            // their default ToString, which for numbers follows the current culture.
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("holeDepth")).InnerText = @"" + jobInfo.HoleDepth;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("aperture")).InnerText = @"" + jobInfo.PileD;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("aperture2")).InnerText = @"" + jobInfo.PileD2;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("deviceNo")).InnerText = jobInfo.DeviceNo;
            // Dates use the ConstantVal.TimeLong and TimeShort patterns, and booleans are stored
            // as 1 or 0.
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("testTime")).InnerText = jobInfo.TestTime.ToString(ConstantVal.TimeLong);
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("enableUpload")).InnerText = jobInfo.EnableUpload ? "1" : "0";
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("basicinfoId")).InnerText = jobInfo.BasicInfoId;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("platformType")).InnerText = @"" + jobInfo.PlatformType;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("longitude")).InnerText = jobInfo.Longitude;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("latitude")).InnerText = jobInfo.Latitude;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("testUnit")).InnerText = jobInfo.Company;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("tester")).InnerText = jobInfo.Person;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("prjAddress")).InnerText = jobInfo.PrjAddress;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("projector")).InnerText = jobInfo.Projector;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("construction")).InnerText = jobInfo.Construction;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("builder")).InnerText = jobInfo.Builder;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("attorney")).InnerText = jobInfo.Attorney;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("supervisor")).InnerText = jobInfo.Supervisor;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("certificate")).InnerText = jobInfo.Certificate;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("contract")).InnerText = jobInfo.Contract;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("buildingDate")).InnerText = jobInfo.BuildingDate.ToString(ConstantVal.TimeShort);
            // Elevations are fixed to two decimals with F2.
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("topElevation")).InnerText = @"" + jobInfo.TopElevation.ToString(@"F2");
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("bottomElevation")).InnerText = @"" + jobInfo.BottomElevation.ToString(@"F2");
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("testType")).InnerText = @"" + jobInfo.TestType;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("standard")).InnerText = @"" + jobInfo.Standard;
            xmlElement2.AppendChild(xmlJobInfo);

            //--sampleInfo节点
            var xmlSampleInfo = xmlDoc.CreateElement("sampleInfo");
            var sampleInfo = sdt.SdtCfg.PrjCfg.SampleInfo;
            // gap is rounded to a whole number with F0, while sampleInterval keeps two decimals.
            xmlSampleInfo.AppendChild(xmlDoc.CreateElement("gap")).InnerText = @"" + sampleInfo.Gap.ToString(@"F0");
            xmlSampleInfo.AppendChild(xmlDoc.CreateElement("testMode")).InnerText = @"" + sampleInfo.TestMethod;
            xmlSampleInfo.AppendChild(xmlDoc.CreateElement("sampleInterval")).InnerText = @"" + sampleInfo.SampleInterval.ToString(@"F2");
            xmlSampleInfo.AppendChild(xmlDoc.CreateElement("sampleLength")).InnerText = @"" + sampleInfo.SampleLength;
            xmlSampleInfo.AppendChild(xmlDoc.CreateElement("pulseWidth")).InnerText = @"" + sampleInfo.PulseWidth;
            xmlSampleInfo.AppendChild(xmlDoc.CreateElement("pluseVoltage")).InnerText = @"" + sampleInfo.PluseVoltage;
            xmlSampleInfo.AppendChild(xmlDoc.CreateElement("testItem")).InnerText = @"" + sampleInfo.TestItem;
            xmlSampleInfo.AppendChild(xmlDoc.CreateElement("judgeType")).InnerText = @"" + sampleInfo.JudgeType;
            // The sample-level judgeLiminalVal is always written as 0; per-section thresholds go
            // into each sectInfo instead.
            xmlSampleInfo.AppendChild(xmlDoc.CreateElement("judgeLiminalVal")).InnerText = @"0";
            xmlElement2.AppendChild(xmlSampleInfo);

            //--sectInfo节点
            var xmlSectInfos = xmlDoc.CreateElement("sectInfos");
            var csdtSectInfolist = sdt.ListSectInfo;
            // sectNo is the 1-based position in ListSectInfo, not a value stored on the section,
            // so reordering the list renumbers the sections on save.
            var i = 1;
            foreach (var csdtSectInfo in csdtSectInfolist)
            {
                var xmlSectInfo = xmlDoc.CreateElement("sectInfo");
                xmlSectInfo.AppendChild(xmlDoc.CreateElement("enable")).InnerText = csdtSectInfo.Enable ? "1" : "0";
                xmlSectInfo.AppendChild(xmlDoc.CreateElement("sectNo")).InnerText = @"" + i++;
                xmlSectInfo.AppendChild(xmlDoc.CreateElement("sectName")).InnerText = @"" + csdtSectInfo.SectName;
                xmlSectInfo.AppendChild(xmlDoc.CreateElement("delay")).InnerText = @"" + csdtSectInfo.Delay;
                xmlSectInfo.AppendChild(xmlDoc.CreateElement("gain")).InnerText = @"" + csdtSectInfo.Gain;
                xmlSectInfo.AppendChild(xmlDoc.CreateElement("noise")).InnerText = @"" + csdtSectInfo.Noise;
                xmlSectInfo.AppendChild(xmlDoc.CreateElement("sampleLength")).InnerText = @"" + csdtSectInfo.SampleLength;
                xmlSectInfo.AppendChild(xmlDoc.CreateElement("delayDistance")).InnerText = @"" + csdtSectInfo.DelayDistance;
                xmlSectInfo.AppendChild(xmlDoc.CreateElement("judgeType")).InnerText = @"" + csdtSectInfo.JudgeType;
                // The section threshold is written with two decimals.
                xmlSectInfo.AppendChild(xmlDoc.CreateElement("judgeLiminalVal")).InnerText = @"" + csdtSectInfo.JudgeLiminalVal.ToString(@"F2");
                xmlSectInfos.AppendChild(xmlSectInfo);
            }
            xmlElement2.AppendChild(xmlSectInfos);

            //--soundVelocity节点
            var xmlSound = xmlDoc.CreateElement("soundVInfo");
            // The three sound velocities are written with two decimals, and environment uses its
            // default text form.
            var soundInfo = sdt.SdtCfg.PrjCfg.SoundVelocityInfo;
            xmlSound.AppendChild(xmlDoc.CreateElement("environment")).InnerText = @"" + soundInfo.Environment;
            xmlSound.AppendChild(xmlDoc.CreateElement("soundVelocity")).InnerText = @"" + soundInfo.SoundVelocity.ToString(@"F2");
            xmlSound.AppendChild(xmlDoc.CreateElement("aSoundVelocity")).InnerText = @"" + soundInfo.ASoundVelocity.ToString(@"F2");
            xmlSound.AppendChild(xmlDoc.CreateElement("wSoundVelocity")).InnerText = @"" + soundInfo.WSoundVelocity.ToString(@"F2");
            xmlElement2.AppendChild(xmlSound);
            //--probeInfo节点
            var xmlProbeinfo = xmlDoc.CreateElement("probeInfo");
            var probeInfo = sdt.SdtCfg.PrjCfg.ProbeInfo;
            // Probe values use their default text form with no fixed precision.
            xmlProbeinfo.AppendChild(xmlDoc.CreateElement("cableFactor")).InnerText = @"" + probeInfo.CableFactor;
            xmlProbeinfo.AppendChild(xmlDoc.CreateElement("probeDiameter")).InnerText = @"" + probeInfo.ProbeDiameter;
            xmlProbeinfo.AppendChild(xmlDoc.CreateElement("blindArea")).InnerText = @"" + probeInfo.BlindArea;
            xmlElement2.AppendChild(xmlProbeinfo);

            // prjCfg is attached only after all five child groups are built, in the order jobInfo,
            // sampleInfo, sectInfos, soundVInfo, probeInfo.
            xmlRoot.AppendChild(xmlElement2);

            //--sects节点
            var xmlSects = xmlDoc.CreateElement("sects");
            //--保存数据
            var csdtSectDatalist = sdt.SectData;
            // Each section in SectData becomes one sect element, and its points sit inside a ps
            // wrapper; SaveNewSdtFile writes the same points directly under sect.
            foreach (var csdtSectData in csdtSectDatalist)
            {
                var xmlSect = xmlDoc.CreateElement("sect");
                var xmlPs = xmlDoc.CreateElement("ps");
                byte temp = 0;
                foreach (var pointData in csdtSectData.Points)
                {
                    // Each p holds ten semicolon-terminated header fields followed by the encoded
                    // samples: Effectived as 1 or 0, Index, SourDepth (F0), SampleInterval (F2),
                    // FirstTimeIndex, FirstAmpIndex, Gain, Delay (F2), Noise (F0) and testMode. A
                    // point with Effectived true, Index 3 and SourDepth 1500 begins 1;3;1500;.
                    var xmlP = string.Format(@"{0};", pointData.Effectived ? "1" : "0");
                    xmlP += string.Format(@"{0};", pointData.Index);
                    xmlP += string.Format(@"{0:F0};", pointData.SourDepth);
                    xmlP += string.Format(@"{0:F2};", pointData.SampleInterval);
                    xmlP += string.Format(@"{0};", pointData.FirstTimeIndex);
                    xmlP += string.Format(@"{0};", pointData.FirstAmpIndex);
                    xmlP += string.Format(@"{0};", pointData.Gain);
                    xmlP += string.Format(@"{0:F2};", pointData.Delay);
                    xmlP += string.Format(@"{0:F0};", pointData.Noise);
                    xmlP += string.Format(@"{0};", pointData.testMode);
                    // Each sample is narrowed to a single byte by an explicit cast before
                    // compression. The XML waveform therefore holds one byte per sample, not the
                    // four-byte floats that SavePointData writes.
                    var ptData = new List<byte>();
                    foreach (var va in pointData.Data)
                    {
                        temp = (byte)va;
                        ptData.Add(temp);
                    }
                    // The bytes are compressed with ZlibHelp.Compress and Base64-encoded so the
                    // payload is plain text; it is the last field and has no trailing semicolon.
                    xmlP += Convert.ToBase64String(ZlibHelp.Compress(ptData.ToArray()));
                    xmlPs.AppendChild(xmlDoc.CreateElement("p")).InnerText = xmlP;
                }
                xmlSect.AppendChild(xmlPs);
                xmlSects.AppendChild(xmlSect);
            }

            xmlRoot.AppendChild(xmlSects);
            // Saving overwrites the placeholder document written at the start.
            xmlDoc.Save(file);
        }

        //保存通道信息
        protected void SaveNewSdtFile(CSdtFileData sdt, string file)
        {
            // Uses the same two-stage approach as SaveNewSdsFile, with sdt as the root element
            // instead of sds.
            var xmlTextWriter = new XmlTextWriter(file, System.Text.Encoding.UTF8);
            xmlTextWriter.WriteStartDocument();
            xmlTextWriter.WriteStartElement("sdt");
            xmlTextWriter.WriteEndElement();
            xmlTextWriter.WriteEndDocument();
            xmlTextWriter.Close();

            var xmlDoc = new XmlDocument();
            xmlDoc.Load(file);
            var xmlRoot = xmlDoc.DocumentElement;

            //--fileInfo节点
            var xmlElement1 = xmlDoc.CreateElement("fileInfo");
            // The fileInfo, jobInfo, sampleInfo, sectInfos, soundVInfo and probeInfo blocks below
            // are written field for field as in SaveNewSdsFile. A change to one layout has to be
            // repeated in the other to keep the two files consistent.
            var fileInfo = sdt.SdtCfg.FileInfo;
            xmlElement1.AppendChild(xmlDoc.CreateElement("fileType")).InnerText = fileInfo.FileType;
            xmlElement1.AppendChild(xmlDoc.CreateElement("fileVer")).InnerText = fileInfo.FileVer;
            xmlElement1.AppendChild(xmlDoc.CreateElement("softName")).InnerText = fileInfo.SoftName;
            xmlElement1.AppendChild(xmlDoc.CreateElement("softVersion")).InnerText = fileInfo.SoftVersion;
            xmlElement1.AppendChild(xmlDoc.CreateElement("fpgaVersion")).InnerText = fileInfo.FpgaVersion;
            xmlRoot.AppendChild(xmlElement1);

            //--prjCfg节点
            var xmlElement2 = xmlDoc.CreateElement("prjCfg");
            var xmlJobInfo = xmlDoc.CreateElement("jobInfo");
            var jobInfo = sdt.SdtCfg.PrjCfg.JobInfo;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("prjName")).InnerText = jobInfo.PrjName;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("namber")).InnerText = jobInfo.Namber;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("serialNo")).InnerText = jobInfo.SerialNo;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("holeDepth")).InnerText = @"" + jobInfo.HoleDepth;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("aperture")).InnerText = @"" + jobInfo.PileD;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("aperture2")).InnerText = @"" + jobInfo.PileD2;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("deviceNo")).InnerText = jobInfo.DeviceNo;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("testTime")).InnerText = jobInfo.TestTime.ToString(ConstantVal.TimeLong);
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("enableUpload")).InnerText = jobInfo.EnableUpload ? "1" : "0";
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("basicinfoId")).InnerText = jobInfo.BasicInfoId;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("platformType")).InnerText = @"" + jobInfo.PlatformType;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("longitude")).InnerText = jobInfo.Longitude;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("latitude")).InnerText = jobInfo.Latitude;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("testUnit")).InnerText = jobInfo.Company;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("tester")).InnerText = jobInfo.Person;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("prjAddress")).InnerText = jobInfo.PrjAddress;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("projector")).InnerText = jobInfo.Projector;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("construction")).InnerText = jobInfo.Construction;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("builder")).InnerText = jobInfo.Builder;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("attorney")).InnerText = jobInfo.Attorney;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("supervisor")).InnerText = jobInfo.Supervisor;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("certificate")).InnerText = jobInfo.Certificate;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("contract")).InnerText = jobInfo.Contract;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("buildingDate")).InnerText = jobInfo.BuildingDate.ToString(ConstantVal.TimeShort);
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("topElevation")).InnerText = @"" + jobInfo.TopElevation.ToString(@"F2");
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("bottomElevation")).InnerText = @"" + jobInfo.BottomElevation.ToString(@"F2");
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("testType")).InnerText = @"" + jobInfo.TestType;
            xmlJobInfo.AppendChild(xmlDoc.CreateElement("standard")).InnerText = @"" + jobInfo.Standard;
            xmlElement2.AppendChild(xmlJobInfo);

            //--sampleInfo节点
            var xmlSampleInfo = xmlDoc.CreateElement("sampleInfo");
            var sampleInfo = sdt.SdtCfg.PrjCfg.SampleInfo;
            xmlSampleInfo.AppendChild(xmlDoc.CreateElement("gap")).InnerText = @"" + sampleInfo.Gap.ToString(@"F0");
            xmlSampleInfo.AppendChild(xmlDoc.CreateElement("testMode")).InnerText = @"" + sampleInfo.TestMethod;
            xmlSampleInfo.AppendChild(xmlDoc.CreateElement("sampleInterval")).InnerText = @"" + sampleInfo.SampleInterval.ToString(@"F2");
            xmlSampleInfo.AppendChild(xmlDoc.CreateElement("sampleLength")).InnerText = @"" + sampleInfo.SampleLength;
            xmlSampleInfo.AppendChild(xmlDoc.CreateElement("pulseWidth")).InnerText = @"" + sampleInfo.PulseWidth;
            xmlSampleInfo.AppendChild(xmlDoc.CreateElement("pluseVoltage")).InnerText = @"" + sampleInfo.PluseVoltage;
            xmlSampleInfo.AppendChild(xmlDoc.CreateElement("testItem")).InnerText = @"" + sampleInfo.TestItem;
            xmlSampleInfo.AppendChild(xmlDoc.CreateElement("judgeType")).InnerText = @"" + sampleInfo.JudgeType;
            xmlSampleInfo.AppendChild(xmlDoc.CreateElement("judgeLiminalVal")).InnerText = @"0";
            xmlElement2.AppendChild(xmlSampleInfo);

            //--sectInfo节点
            var xmlSectInfos = xmlDoc.CreateElement("sectInfos");
            var csdtSectInfolist = sdt.ListSectInfo;
            // Sections are again numbered from 1 by their position in the list.
            var i = 1;
            foreach (var csdtSectInfo in csdtSectInfolist)
            {
                var xmlSectInfo = xmlDoc.CreateElement("sectInfo");
                xmlSectInfo.AppendChild(xmlDoc.CreateElement("enable")).InnerText = csdtSectInfo.Enable ? "1" : "0";
                xmlSectInfo.AppendChild(xmlDoc.CreateElement("sectNo")).InnerText = @"" + i++;
                xmlSectInfo.AppendChild(xmlDoc.CreateElement("sectName")).InnerText = @"" + csdtSectInfo.SectName;
                xmlSectInfo.AppendChild(xmlDoc.CreateElement("delay")).InnerText = @"" + csdtSectInfo.Delay;
                xmlSectInfo.AppendChild(xmlDoc.CreateElement("gain")).InnerText = @"" + csdtSectInfo.Gain;
                xmlSectInfo.AppendChild(xmlDoc.CreateElement("noise")).InnerText = @"" + csdtSectInfo.Noise;
                xmlSectInfo.AppendChild(xmlDoc.CreateElement("sampleLength")).InnerText = @"" + csdtSectInfo.SampleLength;
                xmlSectInfo.AppendChild(xmlDoc.CreateElement("delayDistance")).InnerText = @"" + csdtSectInfo.DelayDistance;
                xmlSectInfo.AppendChild(xmlDoc.CreateElement("judgeType")).InnerText = @"" + csdtSectInfo.JudgeType;
                xmlSectInfo.AppendChild(xmlDoc.CreateElement("judgeLiminalVal")).InnerText = @"" + csdtSectInfo.JudgeLiminalVal.ToString(@"F2");
                xmlSectInfos.AppendChild(xmlSectInfo);
            }
            xmlElement2.AppendChild(xmlSectInfos);

            //--soundVelocity节点
            var xmlSound = xmlDoc.CreateElement("soundVInfo");
            var soundInfo = sdt.SdtCfg.PrjCfg.SoundVelocityInfo;
            xmlSound.AppendChild(xmlDoc.CreateElement("environment")).InnerText = @"" + soundInfo.Environment;
            xmlSound.AppendChild(xmlDoc.CreateElement("soundVelocity")).InnerText = @"" + soundInfo.SoundVelocity.ToString(@"F2");
            xmlSound.AppendChild(xmlDoc.CreateElement("aSoundVelocity")).InnerText = @"" + soundInfo.ASoundVelocity.ToString(@"F2");
            xmlSound.AppendChild(xmlDoc.CreateElement("wSoundVelocity")).InnerText = @"" + soundInfo.WSoundVelocity.ToString(@"F2");
            xmlElement2.AppendChild(xmlSound);
            //--probeInfo节点
            var xmlProbeinfo = xmlDoc.CreateElement("probeInfo");
            var probeInfo = sdt.SdtCfg.PrjCfg.ProbeInfo;
            xmlProbeinfo.AppendChild(xmlDoc.CreateElement("cableFactor")).InnerText = @"" + probeInfo.CableFactor;
            xmlProbeinfo.AppendChild(xmlDoc.CreateElement("probeDiameter")).InnerText = @"" + probeInfo.ProbeDiameter;
            xmlProbeinfo.AppendChild(xmlDoc.CreateElement("blindArea")).InnerText = @"" + probeInfo.BlindArea;
            xmlElement2.AppendChild(xmlProbeinfo);

            xmlRoot.AppendChild(xmlElement2);

            //--sects节点
            var xmlSects = xmlDoc.CreateElement("sects");
            //--保存数据
            var csdtSectDatalist = sdt.SectData;
            // Unlike the sds layout, p elements are appended straight to sect with no ps wrapper.
            foreach (var csdtSectData in csdtSectDatalist)
            {
                var xmlSect = xmlDoc.CreateElement("sect");
                byte temp = 0;
                foreach (var pointData in csdtSectData.Points)
                {
                    var xmlP = string.Format(@"{0};", pointData.Effectived ? "1" : "0");
                    xmlP += string.Format(@"{0};", pointData.Index);
                    xmlP += string.Format(@"{0:F0};", pointData.SourDepth);
                    xmlP += string.Format(@"{0:F2};", pointData.SampleInterval);
                    xmlP += string.Format(@"{0};", pointData.FirstTimeIndex);
                    xmlP += string.Format(@"{0};", pointData.FirstAmpIndex);
                    xmlP += string.Format(@"{0};", pointData.Gain);
                    // Delay is rounded to a whole number here with F0, whereas the sds writer
                    // keeps two decimals. A delay of 12.4 therefore appears as 12 here and as
                    // 12.40 in the sds file.
                    xmlP += string.Format(@"{0:F0};", pointData.Delay);
                    xmlP += string.Format(@"{0:F0};", pointData.Noise);
                    xmlP += string.Format(@"{0};", pointData.testMode);
                    var ptData = new List<byte>();
                    foreach (var va in pointData.Data)
                    {
                        // Samples are cast to bytes, compressed and Base64-encoded exactly as in
                        // the sds writer.
                        temp = (byte)va;
                        ptData.Add(temp);
                    }
                    xmlP += Convert.ToBase64String(ZlibHelp.Compress(ptData.ToArray()));
                    xmlSect.AppendChild(xmlDoc.CreateElement("p")).InnerText = xmlP;
                }
                xmlSects.AppendChild(xmlSect);
            }

            xmlRoot.AppendChild(xmlSects);
            // Saving replaces the placeholder sdt document written at the start.
            xmlDoc.Save(file);
        }
    }
}
