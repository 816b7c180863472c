/*
 * Extension helpers: a buffered stream copy, a test for any shared element, and a union that
 * appends into a list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Obvevan.Addins.Sdk
{
   public static class BaseExtension
   {

      public static void CopyTo(this Stream source, Stream target, bool seekToBegin, int retryCount)
      {
         var buffer = new byte[2048];

         // Runs retryCount + 1 passes, and each pass reads until Read returns 0; the shorter
         // overload uses two passes.
         for (int i = 0; i <= retryCount; i++)
         {
            int readBytes;
            while ((readBytes = source.Read(buffer, 0, buffer.Length)) != 0)
               target.Write(buffer, 0, readBytes);
         }

         target.Flush();

         if (seekToBegin)
            target.Seek(0, SeekOrigin.Begin);
      }

      public static void CopyTo(this Stream source, Stream target, bool seekToBegin)
      {
         CopyTo(source, target, seekToBegin, 1);
      }

      /// <summary>
      /// Checks every pair with the element's Equals, so a null element in list throws once list2
      /// is non-empty.
      /// </summary>
      public static bool ContainsOne(this IEnumerable list, IEnumerable list2)
      {
         foreach (var item in list)
            foreach (var item2 in list2)
               if (item.Equals(item2))
                  return true;

         return false;
      }

      public static void MergeTo<T>(this IList<T> to, IList<T> from)
      {
         // Keeps order and skips what to already holds, so to [a] with from [b, a, b] becomes [a,
         // b].
         foreach (var item in from)
            if (!to.Contains(item))
               to.Add(item);
      }

   }
}
