/*
 * Calls score functions, bit conversions, hashing, the analytics queue and small helpers directly,
 * without starting a scene. Answers are written as strings of '0' and '1' that Bits turns into a
 * BitArray. Tests swap Console.Out or clear static collections, and the assembly-level setting
 * runs tests one at a time so these changes do not overlap.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CallTests {
	/// <summary>
	/// Character 0 becomes bit 0, so Bits("0011") has bits 2 and 3 set; any character other than
	/// '1' gives a clear bit.
	/// </summary>
	static BitArray Bits(string s) {
		return new BitArray(s.Select(c => c == '1').ToArray());
	}

	[Fact]
	public void ScoreFunctionsScoreAnswers() {
		Assert.Equal(42, BiasedXOR.Instance.getScoreFromBinary(Bits("10010110")));
		Assert.Equal(12, BiasedHIFF.Instance.getScoreFromBinary(Bits("00001111")));
		Assert.Equal(12, BiasedHIFF.Instance.getScoreFromBinary(Bits("10101111")));
		Assert.Equal(0, BiasedHIFF.Instance.getScoreFromBinary(Bits("11110000")));
		Assert.Equal(24, BiasedXORA3.Instance.getScoreFromArray(new[] { 1, 2, 2, 3, 1, 2, 2, 3 }));
		Assert.Equal(32, EasyFunction.Instance.getScoreFromBinary(Bits("00000101")));
		Assert.Equal(3, dummyScoreFunction.Instance.getScoreFromBinary(Bits("10110")));
	}

	[Fact]
	public void MixedBlocksScoreNothingAboveTheirLevel() {
		// All ones and all zeros both score 18 under BiasedXOR, well below the 42 of the mixed
		// answer. BiasedHIFF gives 2 for 1010 and 4 for 1100 in the last four bits.
		Assert.Equal(18, BiasedXOR.Instance.getScoreFromBinary(Bits("11111111")));
		Assert.Equal(18, BiasedXOR.Instance.getScoreFromBinary(Bits("00000000")));
		Assert.Equal(2, BiasedHIFF.Instance.getScoreFromBinary(Bits("00001010")));
		Assert.Equal(4, BiasedHIFF.Instance.getScoreFromBinary(Bits("00001100")));
		Assert.Equal(8, BiasedXORA3.Instance.getScoreFromBinary(Bits("11111111")));
		Assert.Equal(16, BiasedXORA3.Instance.getScoreFromArray(new[] { 1, 2, 1, 2, 1, 2, 1, 2 }));
		Assert.Equal(0, EasyFunction.Instance.getScoreFromBinary(Bits("00000100")));
	}

	[Fact]
	public void DummyMaxScoreIsTheHighestPanelScoreAndNeverBelowZero() {
		var panels = new[] { 3, 9, 4 }.Select(s => {
			var p = new GameObject("p").AddComponent<PanelBehaviour>();
			p.setScore(s);
			return p;
		}).ToArray();
		Assert.Equal(9, dummyScoreFunction.Instance.getMaxScore(panels));
		Array.ForEach(panels, p => p.setScore(-1));
		Assert.Equal(0, dummyScoreFunction.Instance.getMaxScore(panels));
	}

	[Fact]
	public void ScoreFunctionConvertsBetweenBitsAndInts() {
		var f = new ScoreFunction();
		// Worked cases: boolArrToIntArray converts only the first 2 entries. bitToIntSubArray with
		// 2 keeps the last two bits of 1101, giving 0,1, and with -1 keeps all four. intToBitArray
		// sets a bit for 1 and 2 but not for 0 or -1.
		Assert.Equal(new[] { 1, 0 }, f.boolArrToIntArray(new[] { true, false, true }, 2));
		Assert.Equal(new[] { 1, 0, 0, 1 }, f.bitToIntArray(Bits("1001")));
		Assert.Equal(new[] { 0, 1 }, f.bitToIntSubArray(Bits("1101"), 2));
		Assert.Equal(new[] { 1, 1, 0, 1 }, f.bitToIntSubArray(Bits("1101"), -1));
		Assert.Equal("1001", f.intToBitArray(new[] { 1, 0, -1, 2 }).ToBitString());
	}

	[Fact]
	public void Md5SumIsLowercaseHexOfUtf8() {
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Wrapper.Md5Sum("abc"));
		Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", MD5Wrapper.Md5Sum(""));
	}

	[Fact]
	public void NewUserQueuesOnlyTheGivenFields() {
		// GA_Queue.Items is static, so it is emptied first. The second NewUser, with unknown
		// gender, year 0 and null, is expected to queue nothing.
		GA_Queue.Items.Clear();
		new GA_User().NewUser(GA_User.Gender.Female, 1990, null);
		var item = Assert.Single(GA_Queue.Items);
		Assert.Equal(GA_Submit.CategoryType.GA_User, item.category);
		Assert.Equal(2, item.fields.Count);
		Assert.Equal('F', item.fields[GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender]]);
		Assert.Equal("1990", item.fields[GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Birth_year]]);
		new GA_User().NewUser(GA_User.Gender.Unknown, 0, null);
		Assert.Single(GA_Queue.Items);
	}

	[Fact]
	public void HelpersFormatAnswersBitsAndIds() {
		var output = new StringWriter();
		var old = Console.Out;
		Console.SetOut(output);
		new Answer("me", Bits("0110"), 7, 2, 3, 1, true, 2, 1.5).display();
		new[] { 1, 2 }.printArray();
		Console.SetOut(old);
		// The expected text ties each argument to a field: 7 is m_score, the first 2 is s_Id, 3 is
		// a_c, 1 is lvl and the second 2 is lookedAtHelp. printArray's "1, 2, " follows display
		// directly, trailing separator included.
		Assert.Contains("p_Id: me\ns_Id: 2\nm_guess: 0110\nm_score: 7\na_c: 3\nlvl: 1\nusedHelp: True\nlookedAtHelp: 2\ntimeSpentLooking: 1.5\n1, 2, ", output.ToString());
		// create_timeStamp writes year, month, day, hour, minute, second and milliseconds with no
		// separators, so zero seconds still takes two digits.
		Assert.Equal("20261214165700123", new DateTime(2026, 12, 14, 16, 57, 0, 123).create_timeStamp());
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, new writeToServer().createPlayerId());
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, DeviceHelper.create_playerId());
	}
}
