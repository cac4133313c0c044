/*
 * Checks the rules that several runs rest on. These are how a final score enters the ten ranking
 * slots and the best score, where an island may stand against the wind, which island sprite comes
 * at which level, and that a paid player skips the activation offer. Tests preset PlayerPrefs
 * before StartRun and read them back afterward.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that play rests on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void TopTenInsertionTieWithBestFailsAndBeatingItIsARecord()
    {
        // Slots start 3, 1, 1 with a best of 1. One landing scores 1, which only ties the best:
        // the run fails, best stays 1, and the new 1 goes after the old ones, with slots 5 to 10
        // written as 0. Two landings later score 2, a record that takes slot 2.
        int[] slots = { 3, 1, 1 };
        for (int i = 0; i < slots.Length; i++) PlayerPrefs.SetInt("13778_No_" + (i + 1), slots[i]);
        PlayerPrefs.SetInt("13778_best", 1);
        StartRun();
        Land();
        Fall();
        Do("tap fuhuo_no", "tap pass_no");
        Assert.NotNull(Go("lab_fail"));
        Assert.Null(Go("lab_record"));
        Assert.Equal("1", Get<tk2dTextMesh>("score").text);
        Assert.Equal(1, PlayerPrefs.GetInt("13778_best"));
        int[] expected = { 3, 1, 1, 1, 0, 0, 0, 0, 0, 0 };
        for (int i = 0; i < 10; i++) Assert.Equal(expected[i], PlayerPrefs.GetInt("13778_No_" + (i + 1), -1));
        Do("tap again", "wait 1.5");
        Land();
        Land();
        Fall();
        Do("tap fuhuo_no", "tap pass_no");
        Assert.NotNull(Go("lab_record"));
        Assert.Equal("2", Get<tk2dTextMesh>("num").text);
        Assert.Equal(2, PlayerPrefs.GetInt("13778_best"));
        Assert.Equal(2, PlayerPrefs.GetInt("13778_No_2"));
    }

    [Fact]
    public void IslandIsPlacedWhereTheWindLeavesRoomToLand()
    {
        StartRun();
        float width = Get<Renderer>("island").size.x * 0.9f;
        for (int round = 0; round < 10; round++)
        {
            // Levels 1 to 3 blow left, right and left, with islands that stand still.
            Ui.level = round % 3;
            Go("UiManager").SendMessage("Reup");
            Do("wait 1.5");
            // The island must leave 20 units plus the 192-frame drift a on its windward side. For
            // example, width 180 and a = 30 allow x from 140 to 530.
            float a = Charactor.displacement * 192, x = Go("island").transform.position.x;
            Assert.InRange(x, width / 2 + 20 + (a > 0 ? a : 0), 620 - width / 2 + (a < 0 ? a : 0));
        }
    }

    [Fact]
    public void IslandsNarrowAlongTheChainAtTheirLevels()
    {
        StartRun();
        var islands = new List<int>();
        for (int level = 1; level < 50; level++)
        {
            Go("UiManager").SendMessage("Reup");
            Do("wait 1.5");
            islands.Add(Get<tk2dSprite>("island").spriteId);
        }
        Assert.Equal(new[] { 3, 4, 12, 11, 13, 8, 5, 7, 10, 9, 0 }, islands.Distinct());
        // These are 1-based positions in the list: the sprite changes on the 6th, 14th, 22nd and
        // later Reups.
        Assert.Equal(new[] { 6, 14, 22, 27, 34, 39, 42, 45, 48, 49 }, Enumerable.Range(1, 48).Where(i => islands[i] != islands[i - 1]).Select(i => i + 1));
    }

    [Fact]
    public void PaidPlayerKeepsPlayingPastTheThirdFall()
    {
        PlayerPrefs.SetInt("count", 2);
        PlayerPrefs.SetInt("pay", 1);
        StartRun();
        Fall();
        Assert.NotNull(Go("Fuhuo"));
        Assert.Null(Go("Jihuo"));
        Assert.Equal(2, PlayerPrefs.GetInt("count"));
    }
}
