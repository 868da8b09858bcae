/*
 * Checks the Soulspace's score list: saved runs ranked by time, and a placeholder row when no
 * score file exists. It also checks that the player sprite chosen by touching the character
 * carries into the level.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class SoulspaceTests
{
    [Fact]
    public void ScoresKeepEveryRunAndListTheFiveLongestLongestFirst()
    {
        Game.Load(0);
        float[] times = { 5f, 42f, 7f, 100f, 3f, 64f, 12f };
        // Saves seven runs, run i at level i + 1 with times[i]. The five longest (100, 64, 42, 12,
        // 7) appear with their levels, and 5 and 3 drop out.
        for (int i = 0; i < times.Length; i++) Scores.SaveScore(times[i], i + 1);
        string[] rows = Scores.LoadTopFive().Split('\n');
        Assert.Equal("Level\t\tScore\t\tDate", rows[0]);
        Assert.Equal(new[] { "4\t\t100", "6\t\t64", "2\t\t42", "7\t\t12", "3\t\t7" },
            rows.Skip(1).Take(5).Select(row => row.Substring(0, row.LastIndexOf("\t\t"))));
        // The text ends in a newline, so the split leaves an empty last entry.
        Assert.Equal("", rows[6]);
    }

    [Fact]
    public void WithoutAScoreFileTheSoulspaceSaysNoneWereFound()
    {
        // Load pointed the save folder at a new empty directory, so no score file exists.
        Game.Load(1);
        Game.Run(1);
        Assert.Equal("Level\t\tScore\t\tDate\n0\t\t0\t\tNo scores found!\n", Game.Find<TextMeshProUGUI>("Scores").text);
    }

    [Fact]
    public void TouchingTheCharacterChangesThePlayerAndTheTeleporterTakesThatLookToTheLevel()
    {
        Game.Load(1);
        Game.Run(1);
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // At (3, 0.5) the player touches the character and takes its sprite.
        player.transform.position = new Vector3(3f, 0.5f, 0f);
        Game.Run(1);
        Assert.Equal("character", player.GetComponent<SpriteRenderer>().sprite.name);
        // At (3, 4) the player reaches the teleporter, which loads scene 2 within a frame. The new
        // player there keeps the chosen sprite.
        player.transform.position = new Vector3(3f, 4f, 0f);
        Game.Run(1);
        Assert.Equal(2, Game.Scene);
        Game.Run(1);
        Assert.Equal("character", GameObject.FindGameObjectWithTag("Player").GetComponent<SpriteRenderer>().sprite.name);
    }
}
