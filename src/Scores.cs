using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.IO;
using System.Linq;

// Creates or updates a save file when a run ends
[System.Serializable]
public static class Scores
{
    // The date is pulled from the system and the run data are stored in a file
    public static void SaveScore(float runTime, int runLevel) {
        // Shared by SaveScore and LoadScores, so both must use the same file name.
        string path = Application.persistentDataPath + "/user.score";
        string runSave = "";
        // If the file exists, do not overwrite the file and update it with a new line
        if (File.Exists(path)) {
            // FileMode.Create below truncates the file, so the previous scores are read first and
            // rewritten together with the new line.
            FileStream runLoad = new FileStream(path, FileMode.Open);
            BinaryReader runReader = new BinaryReader(runLoad);
            runSave = runReader.ReadString();
            runLoad.Close();
        }
        // New file is created
        FileStream runFile = new FileStream(path, FileMode.Create);
        // New score record
        string runScore = DateTime.Now.ToString("dd/MM/yyyy") + " " + runTime.ToString() + " " + runLevel.ToString() + "\n";
        // Append new score to old scores
        string runSaveFile = runSave + runScore;
        // Write all scores to the binary file
        BinaryWriter runWriter = new BinaryWriter(runFile);
        // The whole history is one length-prefixed string, which is why a single ReadString reads
        // it all back.
        runWriter.Write(runSaveFile);
        runWriter.Flush();
        runFile.Close();
    }

    static List<Tuple<string, float, int>> LoadScores() {
        string path = Application.persistentDataPath + "/user.score";
        List<Tuple<string, float, int>> scores = new List<Tuple<string, float, int>>();
        if (File.Exists(path)) {
            FileStream scoreFile = new FileStream(path, FileMode.Open);
            BinaryReader scoreReader = new BinaryReader(scoreFile);
            string scoreFileString = scoreReader.ReadString();
            scoreFile.Close();
            string[] arrayScoresStrings = scoreFileString.Split("\n");
            foreach(string scoreString in arrayScoresStrings) {
                // The trailing newline leaves an empty last entry, which this length check skips.
                if (scoreString.Length > 4) {
                    // Records are "date time level", separated by spaces, so no field may contain
                    // a space. runTime is formatted with the current culture and read back by
                    // float.Parse in that same culture.
                    string[] scoreStringSplit = scoreString.Split(" ");
                    string runDate = scoreStringSplit[0];
                    float runScore = float.Parse(scoreStringSplit[1]);
                    int runLevel = Convert.ToInt32(scoreStringSplit[2]);
                    scores.Add(new Tuple<string, float, int>(runDate, runScore, runLevel));
                }
            }
            return scores;
        }
        // Create a placeholder score stating that no scores were found
        else {
            Debug.LogError("Save file not found in " + path);
            // A single placeholder row so the table still shows something.
            scores.Add(new Tuple<string, float, int>("No scores found!", 0, 0));
            return scores;
        }
    }
// Generic method to sort the loaded scores 
    public static string LoadTopFive() {
        List<Tuple<string, float, int>> scores = LoadScores();

        // Sorted descending by survival time.
        scores.Sort((a, b) => b.Item2.CompareTo(a.Item2));
        // Yields fewer than five rows when fewer records exist.
        var top5 = scores.Take(5);

        string bestScores = "Level\t\tScore\t\tDate\n";
// Display the scores in a simple table with a level-score-date
        foreach (Tuple<string, float, int> score in top5) {
            // "n0" shows the time as a whole number with group separators.
            bestScores += score.Item3.ToString() + "\t\t" + score.Item2.ToString("n0") + "\t\t" + score.Item1  + "\n";
        }
        return bestScores;

    }
}
