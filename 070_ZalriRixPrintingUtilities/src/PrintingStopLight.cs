namespace ZalriRix.PrintingUtilities
{
   /// <summary>
   /// Flag to determine if printing has failed.
   /// </summary>
   public class PrintingStopLight
   {
      /// <summary>
      /// This static flag is shared by every print job in the process.
      /// </summary>
      private static bool _isRed;

      /// <summary>
      /// Determines if printing has finished or stopped
      /// due to an error.
      /// </summary>
      public static bool IsRed
      {
         get { return PrintingStopLight._isRed; }
         set { PrintingStopLight._isRed = value; }
      }
   }
}
