/*
 * Reads quiz questions from a CSV TextAsset in Resources and turns each valid row into a QuizItem.
 * Rows are split on "\|\|\|" into exactly nine fields: id, image path, question, answer, three
 * wrong options, hint and difficulty. The header row, rows with the wrong field count and rows
 * without a question or answer are skipped. Of rows sharing an id, only the first is kept. Image
 * paths are resolved relative to the same Resources folder and loaded as sprites.
 */
using UnityEngine;
using System.Collections.Generic;
using Welrinor;

public class QuizCsvParser : MonoBehaviour {
	public const string DEFAULT_RESOURCES_PATH = "Quiz";

	public const string CSV_NAME = "Quiz";

	private const string LINE_SEPARATORS = "\n\r";

	private const string COMMA_SEPARATORS = "|||";

	void OnDisable () {
		// Releases sprites and the CSV asset loaded through Resources once they are no longer
		// referenced.
		Resources.UnloadUnusedAssets();
	}

	public List<QuizItem> LoadAllCsv () {
		// With the trailing slash, this loads the asset at "Quiz/Quiz", and image paths become
		// "Quiz/" plus the CSV value.
		return ParseCSV("Quiz/");
	}

	public List<QuizItem> ParseCSV (string contentResouceFolder) {
		        
		var exportList = new List<QuizItem>();

		TextAsset csvTextAsset = Resources.Load<TextAsset>(contentResouceFolder + CSV_NAME);
		if(csvTextAsset == null || string.IsNullOrEmpty(csvTextAsset.text)) {
			WelrinorLog.Error(contentResouceFolder + CSV_NAME + " has empty/null csv");
			return exportList;
		}

        HashSet<int> set = new HashSet<int>();

        // Splitting on both '\n' and '\r' with empty entries removed handles both Unix and Windows
        // line endings without producing blank rows.
        string[] lines = csvTextAsset.text.Split(LINE_SEPARATORS.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
		foreach (string line in lines) {
			if (string.IsNullOrEmpty(line.Trim())) continue;

			string[] lineSplitAroundQuotations = line.Trim().Split(new char[] {'"'}, System.StringSplitOptions.RemoveEmptyEntries);
			List<string> itemList = new List<string>();
			for(int i= 0; i< lineSplitAroundQuotations.Length; i++) {
				if (i % 2 == 0) {
					// Outside of quotations
					itemList.AddRange(lineSplitAroundQuotations[i].Split(COMMA_SEPARATORS.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries));
				} else {
					// Inside of quotations, so don't split at COMMA_SEPARATORS
					itemList.Add(lineSplitAroundQuotations[i]);
				}
			}

            // Empty entries are removed, so an empty field collapses and changes the count; every
            // one of the nine fields must be non-empty for the row to be kept.
            string[] lineSplitAroundCommas = line.Split(new string[] { COMMA_SEPARATORS }, System.StringSplitOptions.RemoveEmptyEntries);
			if (lineSplitAroundCommas.Length == 0 || lineSplitAroundCommas.Length != 9) {
				Debug.LogError("Invalid length: " + lineSplitAroundCommas.Length + " - " + line);
				string output = string.Empty;
				foreach(string entry in lineSplitAroundCommas) {
					output += entry + "-----";
				}
				Debug.LogError(output);
                continue;
			}

            string Id = lineSplitAroundCommas[0];
            string imagePath = lineSplitAroundCommas[1];
            string question = lineSplitAroundCommas[2];
            string answer = lineSplitAroundCommas[3];
            string option1 = lineSplitAroundCommas[4];
            string option2 = lineSplitAroundCommas[5];
            string option3 = lineSplitAroundCommas[6];
            string hint = lineSplitAroundCommas[7];
            string difficulty = lineSplitAroundCommas[8];
            
			// The header row has the literal "ID" in its first column.
			if (Id == "ID")
                continue; // Skip since useless title row

            int intId = 0;
            // A non-numeric id falls back to 0, which still takes part in the duplicate check
            // below.
            if (!int.TryParse(Id, out intId)) {
                WelrinorLog.Error(string.Format("Unknown difficulty for id : {0} ", Id));
                intId = 0;
            }

            int intDifficulty = 0;
            if(!int.TryParse(difficulty, out intDifficulty)){
                WelrinorLog.Error(string.Format("Unknown difficulty for id : {0} ", Id));
                intDifficulty = 0;
            }

            QuizItem item = newQuizItem(intId, contentResouceFolder + imagePath, question, answer, option1, option2, option3, hint, intDifficulty);
			if (item == null) continue;

            // The duplicate check runs after newQuizItem, so a row rejected there does not reserve
            // its id.
            if (set.Contains(intId))
            {
                WelrinorLog.Error(string.Format("Duplicated id found : {0}, Ignorning: {1} ", intId, item));
                continue;
            }

            set.Add(intId);
			exportList.Add(item);
		}
		return exportList;
	}

	private QuizItem newQuizItem (int id, string imagePath, string question, string answer, string option1, string option2, string option3, string hint, int difficulty) {
		// Rows without a question or answer produce null and are dropped by the caller.
		if (string.IsNullOrEmpty(question) || string.IsNullOrEmpty(answer)){
			WelrinorLog.Error("Invalid data: " + question + " , " + answer);
			return null;
		}
		
		QuizItem exportItem = new QuizItem();
		if (!string.IsNullOrEmpty(imagePath)) {
			exportItem.photo = Resources.Load<Sprite>(imagePath);
			// A missing sprite is only logged; the item is kept with a null photo.
			if (exportItem.photo == null) {
				WelrinorLog.Error("Sprite not found at: " + imagePath + " for question: " + question);
			}
		}

        // Difficulty 0 is logged but kept. Such an item never matches a level, because levels
        // start at 1.
        if (difficulty == 0)
        {
            WelrinorLog.Error("Difficult is zero");
        }

        exportItem.Id = id;
		exportItem.Question = question;
		exportItem.Answer = answer;
		exportItem.OtherAnswers = new string[] {option1, option2, option3};
		exportItem.Hint = hint;
		exportItem.difficulty = difficulty;
		return exportItem;
	}
}
