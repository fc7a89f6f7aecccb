/*
 * Holds the scan's match and prompt-before-delete settings and keeps them in config.cfg, a
 * twelve-line text file in the current working directory. LoadConfig fills the fields from that
 * file, or from fixed defaults when the file is empty, missing or unreadable. The properties let
 * the form read and change the fields, and SaveConfig writes them back in the same line order that
 * LoadConfig reads. That shared order is the file's only format, so a field added to one method
 * must go at the same position in the other.
 */
using System;
using System.IO;

namespace MP3Cleaner
{
   /// <summary>
   /// Summary description for Config.
   /// </summary>
   public class Config
   {
      private bool mcFileName;
      private bool mcFileSize;
      private bool mcSongTitle;
      private bool mcAlbumTrack;
      private bool mcSimilar;

      private bool doFileName;
      private bool doFileSize;
      private bool doSongTitle;
      private bool doAlbumTrack;
      private bool doSimilar;

      /// <summary>
      /// Directory to scan, saved as the last line; it can end up null when the file stops before
      /// that line.
      /// </summary>
      private string dirName;
      private int mcPercentSimilar;

      // Not kept in config.cfg, like the radio buttons it comes from.
      private bool notifyOnly;

      public Config()
      {
      }

      /// <summary>
      /// Any exception while opening or reading goes to the catch block, which overwrites every
      /// field with the defaults. So a file that fails partway never leaves a mix of read and
      /// default values. notifyOnly is left untouched on both paths.
      /// </summary>
      public void LoadConfig()
      {
         StreamReader myStream = null;
         try{

            myStream = new StreamReader("config.cfg");

            // Peek returns -1 here only for an empty file, which then gets the same defaults as a
            // missing one without reaching the reads below.
            if(-1 == myStream.Peek()){
               mcFileName = true;
               mcFileSize = true;
               mcSongTitle = true;
               mcAlbumTrack = true;
               mcSimilar = true;
               mcPercentSimilar = 65;
               doFileName = false;
               doFileSize = false;
               doSongTitle = false;
               doAlbumTrack = false;
               doSimilar = true;
               dirName = "";

            }else{

               // A file with fewer than eleven lines makes GetValue call CompareTo on null and
               // throw, which falls through to the defaults.
               mcFileName = GetValue(myStream);
               mcFileSize = GetValue(myStream);
               mcSongTitle = GetValue(myStream);
               mcAlbumTrack = GetValue(myStream);
               mcSimilar = GetValue(myStream);
               // int.Parse accepts only an integer line such as 65; text like 65% throws
               // FormatException, and then every setting falls back to its default.
               mcPercentSimilar = int.Parse(myStream.ReadLine());

               doFileName = GetValue(myStream);
               doFileSize = GetValue(myStream);
               doSongTitle = GetValue(myStream);
               doAlbumTrack = GetValue(myStream);
               doSimilar = GetValue(myStream);

               dirName = myStream.ReadLine();

            }
            myStream.Close();
         }catch(Exception){
            // A short or malformed file was opened, so it is closed for SaveConfig to rewrite.
            if(null != myStream)
               myStream.Close();
            //
            // No Config File
            //
            mcFileName = true;
            mcFileSize = true;
            mcSongTitle = true;
            mcAlbumTrack = true;
            mcSimilar = true;
            mcPercentSimilar = 65;
            doFileName = false;
            doFileSize = false;
            doSongTitle = false;
            doAlbumTrack = false;
            doSimilar = true;
            dirName = "";
         }
      }

      /// <summary>
      /// Only the exact text 1 gives true, so 0, true, or 1 with a trailing space all give false.
      /// At end of file ReadLine returns null and the CompareTo call throws, which LoadConfig's
      /// catch turns into defaults.
      /// </summary>
      private bool GetValue (StreamReader myStream) {

         if(myStream.ReadLine().CompareTo("1") == 0)
            return true;
         else
            return false;
      }

      /// <summary>
      /// With append set to false, config.cfg is created or truncated and rewritten in full.
      /// Example: the defaults write 1,1,1,1,1,65,0,0,0,0,1 on separate lines, then an empty line
      /// for the directory. Exceptions from opening or writing are not caught here.
      /// </summary>
      public void SaveConfig(){

         StreamWriter myStream = new StreamWriter("config.cfg", false);

         myStream.WriteLine(mcFileName ? "1" : "0");
         myStream.WriteLine(mcFileSize ? "1" : "0");
         myStream.WriteLine(mcSongTitle ? "1" : "0");
         myStream.WriteLine(mcAlbumTrack ? "1" : "0");
         myStream.WriteLine(mcSimilar ? "1" : "0");
         myStream.WriteLine(mcPercentSimilar);

         myStream.WriteLine(doFileName ? "1" : "0");
         myStream.WriteLine(doFileSize ? "1" : "0");
         myStream.WriteLine(doSongTitle ? "1" : "0");
         myStream.WriteLine(doAlbumTrack ? "1" : "0");
         myStream.WriteLine(doSimilar ? "1" : "0");

         myStream.WriteLine(dirName);
         myStream.Flush();
         myStream.Close();

      }

      public bool MatchFileName
      {
         get
         {
            return mcFileName;
         }
         set
         {
            mcFileName = value;
         }
      }

      public bool MatchFileSize
      {
         get
         {
            return mcFileSize;
         }
         set
         {
            mcFileSize = value;
         }
      }

      public bool MatchSongTitle
      {
         get
         {
            return mcSongTitle;
         }
         set
         {
            mcSongTitle = value;
         }
      }

      public bool MatchAlbumTrack
      {
         get
         {
            return mcAlbumTrack;
         }
         set
         {
            mcAlbumTrack = value;
         }
      }

      public bool MatchSimilar
      {
         get
         {
            return mcSimilar;
         }
         set
         {
            mcSimilar = value;
         }
      }

      /// <summary>
      /// No range check is made: any int is stored and saved, but the form's spinner accepts only 1
      /// to 100 when it reads the value back.
      /// </summary>
      public int MatchPercentSimilar
      {
         get
         {
            return mcPercentSimilar;
         }
         set
         {
            mcPercentSimilar = value;
         }
      }

      /// <summary>
      /// The form sets all five prompt flags to false while notify-only is selected, so those
      /// falses are what SaveConfig writes.
      /// </summary>
      public bool DelPromptFileName
      {
         get
         {
            return doFileName;
         }
         set
         {
            doFileName = value;
         }
      }

      public bool DelPromptFileSize
      {
         get
         {
            return doFileSize;
         }
         set
         {
            doFileSize = value;
         }
      }

      public bool DelPromptSongTitle
      {
         get
         {
            return doSongTitle;
         }
         set
         {
            doSongTitle = value;
         }
      }

      public bool DelPromptAlbumTrack
      {
         get
         {
            return doAlbumTrack;
         }
         set
         {
            doAlbumTrack = value;
         }
      }

      public bool DelPromptSimilar
      {
         get
         {
            return doSimilar;
         }
         set
         {
            doSimilar = value;
         }
      }

      /// <summary>
      /// On Match Notify Only: the scan logs and counts each match but deletes nothing.
      /// </summary>
      public bool NotifyOnly
      {
         get
         {
            return notifyOnly;
         }
         set
         {
            notifyOnly = value;
         }
      }

      /// <summary>
      /// Stored as given, including null or a path that does not exist.
      /// </summary>
      public string DirName
      {
         get
         {
            return dirName;
         }
         set
         {
            dirName = value;
         }
      }
   }
}
