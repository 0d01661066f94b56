/*
 * Server environments numbered 0 to 16; Unknown is -1 and End, 17, bounds the range.
 */
using GDS_ClientDefine;

public enum GameServerType
{
	Unknown = -1,

	Dev = 0,
	Dev_InQA = 1,
	Dev_QA = 2,

	Alpha = 3,
	Alpha_InQA = 4,
	Alpha_QA = 5,

	Beta = 6,
	Beta_InQA = 7,
	Beta_QA = 8,

	Real_QA = 9,
    IOS_TEST = 10,

	Global = 11,
	GlobalZ = 12, 

	Korea = 13,

	Japan = 14,

	China = 15,
	Asia = 16,

	End = 17,
}
