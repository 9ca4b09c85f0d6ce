using System;
using System.Collections.Generic;

namespace ZalriRix.PrintingUtilities
{
   /// <summary>
   /// Contains the logic to compare 
   /// a PageObject to another PageObject.
   /// </summary>
   public class PageObjectComparer : IComparer<PageObject>
   {
      /// <summary>
      /// Compares to PageObjects. If they are equal
      /// returns 0. If arg1 is less thatn arg2 returns
      /// a number less than 0. If arg1 is more than arg2 returns
      /// a number more than 1.
      /// </summary>
      /// <param name="po1">First page object to compare.</param>
      /// <param name="po2">Second page object to compare.</param>
      /// <returns>0 if equal, less than 0 or greater than one.</returns>
      public int Compare(PageObject po1, PageObject po2)
      {
         // Objects are ordered only by their left position, so sorting lays them out from left to
         // right. Ties keep no defined order.
         return po1.Left.CompareTo(po2.Left);
      }
   }
}
