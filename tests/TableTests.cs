using System;
using System.Collections.Generic;
using Xunit;

// The scene tests share the stand-in's static scene, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class TableTests
{
	const string DialogTable = "key\tcharacter\tline\tnext\tend\taction\n" +
		"a\tBob\tline_a\tb\t\t\n" +
		"b\tAnn\tline_b\tc\t\twave\n" +
		"c\tBob\tline_c\t\tend\tleave";

	[Fact]
	public void DialogWalksItsTable ()
	{
		Dialog dialog = new Dialog ();
		// A trailing newline adds no row.
		dialog.LoadFromString (DialogTable + "\n");

		Assert.Equal (new List<string> { "Bob", "Ann" }, dialog.GetAllCharacterKeys ());
		Assert.Equal ("a", dialog.GetCurrentKey ());
		Assert.Equal ("line_a", dialog.GetLineKey ());
		Assert.Equal ("b", dialog.GetNextDialogKey ());
		Assert.True (dialog.Next ());
		Assert.Equal ("Ann", dialog.GetCharacter ());
		Assert.Equal ("wave", dialog.GetAction ());
		Assert.True (dialog.Next ());
		Assert.True (dialog.IsLastDialog ());
		Assert.Equal ("leave", dialog.GetAction ());
		// The last line has an empty next key: Next says false and goes back to the first.
		Assert.False (dialog.Next ());
		Assert.Equal ("a", dialog.GetCurrentKey ());
	}

	[Fact]
	public void DialogRefusesARepeatedKey ()
	{
		Assert.Throws<ArgumentException> (() => new Dialog ().LoadFromString (DialogTable + "\na\tAnn\tline\t\t\t"));
	}

	[Fact]
	public void LocalizationGivesLinesByKeyAndLanguageAndInOrder ()
	{
		Localization localization = new Localization ();
		localization.LoadFromString ("key\ten\tfr\nhello\tHello\tBonjour\nbye\tBye\tSalut");
		Assert.Equal ("Salut", localization.GetLine ("bye", 1));
		Assert.Equal ("Hello", localization.GetNextLine (0));
		Assert.Equal ("Salut", localization.GetNextLine (1));
		Assert.Throws<ArgumentOutOfRangeException> (() => localization.GetNextLine (0));
	}
}
