/*
 * Adds a String() call that returns a JSON node's value as text, or an empty string when the node
 * or its value is null, so callers can compare or parse the result without null checks.
 */
using System;
using System.Net.Json;

namespace ObneBex.Front.BLL.Car
{
    public static class JsonObjectExtension
    {
        /// <summary>
        /// 把JsonObject转成String类型
        /// </summary>
        /// <param name="jsonObject">JsonObject对象</param>
        /// <returns>String对象</returns>
        public static string String(this JsonObject jsonObject)
        {
            if (jsonObject != null && jsonObject.GetValue() != null)
            {
                return jsonObject.GetValue().ToString();
            }
            return "";
        }
    }
}
