/*
 * Recomputes leaderboard data on a Parse backend: it logs in as an admin account, pages through
 * every player sorted by level and mana, writes each player's global rank back to their cloud-data
 * object, and aggregates per-celebrity fame, fan counts and top fan. Control runs Start →
 * LoginAdmin → ParseLogInCompleted → GetTop, which calls itself page by page, then
 * SaveCelebrityRankingToParse. Each step is started from an async task callback. The celebRanks
 * array is the shared state: it is loaded and zeroed at login, accumulated across pages, then
 * ranked and saved once an empty page arrives.
 */
using UnityEngine;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using Parse;
using Welrinor;

public class ParseUpdateStats : MonoBehaviour
{
   /// <summary>
   /// Page size for the user traversal; page n skips n * MAX_LIMIT users.
   /// </summary>
   const int MAX_LIMIT = 100;

   /// <summary>
   /// Chooses Facebook login over the environment-variable admin credentials.
   /// </summary>
   public bool loginWithFb = false;

   static Action<Task> taskCallback;

   /// <summary>
   /// Object ids of accounts accepted as an already-logged-in admin; any other current user is
   /// logged out before a new login.
   /// </summary>
   List<string> AdminObjectId = new List<string>(){
      "1ri76JX31Z",
      "RfdfomL2K8"
   };

   /// <summary>
   /// When false, GetTop still walks every page and aggregates celebrity totals but never saves
   /// user ranks.
   /// </summary>
   bool updateUserCloudData = true;

   bool updateGlobalCelebrityRanking = true;

   /// <summary>
   /// Read once when the component is created; used only by the non-Facebook login path.
   /// </summary>
   string AdminUName = Environment.GetEnvironmentVariable("PARSE_ADMIN_USER");
   string AdminPswd =  Environment.GetEnvironmentVariable("PARSE_ADMIN_PASSWORD");

   void Start()
   {
      if (!SPFacebook.instance.IsInited && loginWithFb)
      {
         SPFacebook.instance.Init();
      }

      // The login runs one second later rather than inside Start.
      LeanTween.delayedCall(1, () => {
         LoginAdmin();
      });

      WelrinorLog.SetLoggingLevel(WelrinorLog.LoggingLevel.Warn);
   }

   private void LoginAdmin()
   {

      if (ParseUser.CurrentUser == null)
      {
         if (loginWithFb)
         {
            SPFacebook.instance.OnAuthCompleteAction += OnAuth;
            SPFacebook.instance.Login();
         }
         else
         {
            WelrinorQuick.Instance.Execute(ParseUser.LogInAsync(AdminUName, AdminPswd), (t) =>
            {
               if (t.IsFaulted || t.IsCanceled)
               {
                  WelrinorLog.Error("Cannot login via local admin credentials: " + WelrinorQuick.GetExceptionDetails(t.Exception));
               }
               else
               {
                  WelrinorLog.Warn("[Success] Logged into Parse via Local Admin credential");
                  ParseLogInCompleted();
               }   
            });
         }
      }
      else if (AdminObjectId.Contains(ParseUser.CurrentUser.ObjectId))
      {
         ParseLogInCompleted();
         return;
      }
      else
      {
         // Calling Start again schedules a fresh LoginAdmin one second later, which then takes the
         // no-current-user branch.
         ParseUser.LogOut();
         Start();
      }
   }

   void OnAuth(FBResult res)
   {
      if (!System.String.IsNullOrEmpty(res.Error))
      {
         Debug.LogError("Cannot login: " + res.Error);
      }
      else
      {
         WelrinorQuick.Instance.Execute(ParseFacebookUtils.LogInAsync(FB.UserId, FB.AccessToken, FB.AccessTokenExpiresAt), (t) =>
         {
            if (t.IsFaulted || t.IsCanceled)
            {
               WelrinorLog.Error("Cannot login via facebook: " + WelrinorQuick.GetExceptionDetails(t.Exception));
            }
            else
            {
               WelrinorLog.Warn("[Success] Logged into Parse via Facebook");
               ParseLogInCompleted();
            }   
         });
      }
   }

   /// <summary>
   /// Orders fans by level, then mana, then the more recent UpdatedAt; a full tie returns false, so
   /// the existing top fan is kept.
   /// </summary>
   bool IsTopFan(WelrinorUser toTest, WelrinorUser existingFan)
   {
      if (toTest.Level > existingFan.Level)
      {
         return true;
      }
      else if (toTest.Level == existingFan.Level)
      {
         if (toTest.Mana > existingFan.Mana)
         {
            return true;
         }
         else if (toTest.Mana == existingFan.Mana)
         {
            if (toTest.UpdatedAt > existingFan.UpdatedAt)
            {
               return true;
            }
         }
      }

      return false;
   }

   /// <summary>
   /// Loads up to 10 ranking rows, one per celebrity, and zeroes their totals before the full user
   /// traversal starts at page 0.
   /// </summary>
   public void ParseLogInCompleted()
   {
      WelrinorLog.Info("LoadRanking from Parse");

      var query = new ParseQuery<ParseRanking>()
         .Include("topFan")
         .Include("topFan.userFromCloudData")
         .Limit(10)
         .OrderByDescending("rank");

      WelrinorQuick.Instance.Execute(query.FindAsync(), (t) =>
      {
         if (t.IsFaulted || t.IsCanceled || t.Result == null)
         {
            WelrinorLog.Error("Error loading ranking from parse." + WelrinorQuick.GetExceptionDetails(t.Exception));
            return;
         }
         else
         {
            WelrinorLog.Info("Ranking have loaded successfully.");

            foreach (var c in t.Result)
            {
               // Rows are placed by their Celebrity value, so each celebrity's row is found later
               // by direct indexing.
               celebRanks[c.Celebrity] = c;
            }

            foreach (var cr in celebRanks)
            {
               if (cr != null)
               {
                  cr.Fame = 0;
                  cr.Fans = 0;
                  // Rank starts at 1 because SaveCelebrityRankingToParse only counts it upward.
                  cr.Rank = 1;
               }
            }

            GetTop(0);
         }
      });
   }

   /// <summary>
   /// Each page is requested after a one-second delay and starts the next page only from its
   /// completion callback, so pages are processed strictly one after another.
   /// </summary>
   private void GetTop(int start)
   {
      LeanTween.delayedCall(1.0f, () => {
         var query = new ParseQuery<WelrinorUser>()
            .Include("userFromCloudData")
            .OrderByDescending("level")
            .ThenByDescending("mana")
            .Limit(MAX_LIMIT)
            .Skip(start * MAX_LIMIT);

         // First rank on this page, e.g. start = 2 gives rank 201 for the first of users 201 to
         // 300.
         int rank = start * MAX_LIMIT + 1;
         WelrinorQuick.Instance.Execute(query.FindAsync(), (t) =>
         {
            if (t.IsFaulted || t.IsCanceled || t.Result == null)
            {
               WelrinorLog.Error("Error finding friends from parse." + WelrinorQuick.GetExceptionDetails(t.Exception));
               return;
            }
            else
            {
               var toUpdate = new List<UserFromCloudData>();

               WelrinorLog.Warn("Parse Users data loaded for ranks: [" + rank + " , " + (rank + MAX_LIMIT) + "]");

               foreach (var user in t.Result)
               {
                  if (user.UserFromCloudData != null)
                  {
                     // Users without cloud data still take up a rank number, so the ranks of the
                     // following users stay aligned with query order.
                     user.UserFromCloudData.Rank = rank;
                     toUpdate.Add(user.UserFromCloudData);
                     
                     WelrinorLog.Dbg("[" + rank + "]: (" + user.Level + " , " + user.Mana + ") : " + user.Name + " (" + user.ObjectId + ")");
                  }
                  else
                  {
                     WelrinorLog.Info("[" + rank + "] UserFromCloudData is null");
                  }

                  rank++;

                  // Every returned user adds to the totals of their celebrity's row; a null slot
                  // means no ranking row was loaded and the user is skipped for aggregation.
                  var cRanking = celebRanks[user.Celebrity];
                  if (cRanking != null)
                  {
                     cRanking.Fame += user.Level;
                     cRanking.Fans++;

                     if (cRanking.TopFan == null || IsTopFan(user, cRanking.TopFan))
                     {
                        cRanking.TopFan = user;
                     }
                  }
               }


               // A page with no players ends the traversal, so the celebrity ranking is saved only
               // after an empty page.
               if (!t.Result.Any())
               {
                  WelrinorLog.Warn("---All User Ranking updated correctly--");

                  if (updateGlobalCelebrityRanking)
                  {
                     SaveCelebrityRankingToParse();
                  }
               }
               else if (updateUserCloudData)
               {
                  // The next page is requested only if the save succeeds; a failed or cancelled
                  // save ends the traversal, so the celebrity ranking is not saved in that run.
                  SaveAllUsers(toUpdate, ()=>{
                     //Continue traversing
                     GetTop(1 + start);
                  } );
               }
               else
               {
                  GetTop(1 + start);
               }
            }   
         });
      });
   }

   /// <summary>
   /// Saves all given cloud-data objects in one batch and runs onSuccess only when the task neither
   /// faults nor is cancelled.
   /// </summary>
   void SaveAllUsers(List<UserFromCloudData> toUpdate, Action onSuccess = null)
   {
      WelrinorQuick.Instance.Execute(ParseObject.SaveAllAsync(toUpdate), (t) =>
      {
         if (t.IsFaulted)
         {
            WelrinorLog.Error("[Faulted] Failed to save user rank to parse" + WelrinorQuick.GetExceptionDetails(t.Exception));
         }
         else if (t.IsCanceled)
         {
            WelrinorLog.Error("[Cancelled] Failed to save user rank to parse" + WelrinorQuick.GetExceptionDetails(t.Exception));
         }
         else
         {
            WelrinorLog.Warn("[Success] Users data updated to parse");
            
            if (onSuccess != null)
               onSuccess();
         }
      });
   }

   int GetScore(ParseRanking celebRanking)
   {
      // Fans plus half the fame, truncated: 3 fans and 7 fame give 3 + 3.5 = 6.5, stored as 6.
      return (int)(celebRanking.Fans + .5f * celebRanking.Fame);
   }

   /// <summary>
   /// Runs after ranks are assigned, so ranks come from the undoubled totals while the saved and
   /// logged Fans and Fame are doubled.
   /// </summary>
   void DecorateRanking(List<ParseRanking> toSave)
   {
      foreach (var cr in toSave)
      {
         cr.Fame *= 2;
         cr.Fans *= 2;
      }
   }

   /// <summary>
   /// Ranks by pairwise comparison: each row starts at 1 and gains one for every other row that
   /// beats it. With scores 50, 30, 50 at indices 0, 1, 2, the final ranks are 1, 3, 2.
   /// </summary>
   void SaveCelebrityRankingToParse()
   {
      for (int a = 0; a < celebRanks.Length; a++)
      {
         if(celebRanks[a] == null)
            continue;

         for (int b = a + 1; b < celebRanks.Length; b++)
         {
            if (celebRanks[b] == null)
               continue;
            
            // On equal scores the later index loses, so ties are broken by array order.
            if (GetScore(celebRanks[b]) <= GetScore(celebRanks[a]))
            {
               celebRanks[b].Rank++;
            }
            else
            {
               celebRanks[a].Rank++;
            }
         }
      }


      var toSave = new List<ParseRanking>();
      foreach (var cr in celebRanks)
      {
         if (cr != null)
         {
            toSave.Add(cr);
         }
      }

      DecorateRanking(toSave);

      WelrinorLog.Warn("--- Going to Save Celebrity Global Ranking---");
      foreach (var cr in toSave)
      {
         WelrinorLog.Warn(cr.ObjectId + " : [" + (Celebrity)cr.Celebrity + "]: [ Rank: " + cr.Rank + "] (" + cr.Fans + " , " + cr.Fame + " , " + GetScore(cr) + " )");
      }

      WelrinorQuick.Instance.Execute(ParseObject.SaveAllAsync(toSave), (t) =>
      {
         if (t.IsFaulted)
         {
            WelrinorLog.Error("[Faulted] Failed to update global celebrity ranking to parse" + WelrinorQuick.GetExceptionDetails(t.Exception));
         }
         else if (t.IsCanceled)
         {
            WelrinorLog.Error("[Cancelled] Failed to update global celebrity ranking to parse" + WelrinorQuick.GetExceptionDetails(t.Exception));
         }
         else
         {
            WelrinorLog.Warn("[Success] Saved Parse Celebrity Ranking updated");
         }
      });
   }

   /// <summary>
   /// One slot per celebrity value; shared by the login, traversal and saving steps, with null for
   /// celebrities that have no loaded row.
   /// </summary>
   ParseRanking[] celebRanks = new ParseRanking[10];

   /// <summary>
   /// Logs every loaded celebrity row with its rank, totals and score, under the given label.
   /// </summary>
   void PrintRanking(string toPrint)
   {
      WelrinorLog.Warn("[" + toPrint + "] ---- Parse Ranking--");
      foreach (var cr in celebRanks)
      {
         if(cr != null)
            WelrinorLog.Warn("[" + (Celebrity)cr.Celebrity + "]: [ Rank: " + cr.Rank + "] (" + cr.Fans + " , " + cr.Fame + " , " + GetScore(cr) + " )");
      }
   }
}
