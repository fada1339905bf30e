/*
 * Holds a client's communication state with remote, directory, file name, time, size, mode and
 * opcode values as a serializable record that can be copied field by field.
 */
using System;
namespace ClientInfoObject
{
	[Serializable]
	public class ClientInfo:ICloneable
		{
			public CommunicationState mCommunictionState;
			public string mStrRemote;
			public string mDir;
			public string mFileName;
			public string mStartTime;
			public string mLastTime;
			public string mEndTime;
			public long mFileSize;
			public long mCurSizeCapture;
			public string mMode;
			public string mOpCode;
			public string mMessage;
			public ClientInfo(CommunicationState CommunictionState,
				string Remote,string Dir,string FileName,
				string StartTime,string LastTime,string EndTime,
				long FileSize,long CurSizeCapture,string Mode,string OpCode) 
		{
			mCommunictionState = CommunictionState;
			mStrRemote = Remote;
			mDir = Dir;
			mFileName = FileName;
			mStartTime = StartTime;
			mLastTime = LastTime;
			mEndTime = EndTime;
			mFileSize = FileSize;
			mCurSizeCapture = CurSizeCapture;
			mMode = Mode;
			mOpCode = OpCode;
			// Message is not a constructor argument and starts empty rather than null.
			mMessage = string.Empty;
		}
			/// <summary>
			/// Every field is a string, long or enum, so this shallow copy shares no mutable state
			/// with the original.
			/// </summary>
			public object Clone()
		{
			ClientInfo cinfo = new ClientInfo(this.mCommunictionState, this.mStrRemote,this.mDir,this.mFileName
				, this.mStartTime, this.mLastTime, this.mEndTime, this.mFileSize, this.mCurSizeCapture,
                this.mMode, this.mOpCode);
			// The constructor resets mMessage to empty, so it must be copied separately for the
			// clone to match.
			cinfo.mMessage = this.mMessage;
			return cinfo;
		}
		}
	#region Enums

	/// <summary>
	/// Success is the zero value, so it is the default for an unset state.
	/// </summary>
	public enum CommunicationState
		{
			Success,
			Error,
			InProcess
		}
    #endregion Enums
}
