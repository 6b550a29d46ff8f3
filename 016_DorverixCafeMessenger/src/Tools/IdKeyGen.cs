/*
 * Turns an id into an uppercase hex string mixed with a key, which is either the class constant or
 * one the caller passes. Each id character adds its square, weighted by its position, to a running
 * long, which is then shifted left two bits. The decimal digits of that long are right-aligned
 * with the key characters and XORed with them pair by pair, and each result is written in hex.
 */
using System;

namespace Dorverix.CafeMessenger.Tools {
    /// <summary>
    /// 차세대 메신저 시스템에 대한 ID관련 키 생성 모듈을 정의한다.
    /// </summary>
    internal sealed class IdKeyGen {

        //	메신저 시스템에 대한 기본 키
        private const string Key = "CafeMessenger";

        /// <summary>
        /// Same steps as EnCode(key, id) with Key, so both return the same text for Key; a null id
        /// throws at ToCharArray.
        /// </summary>
        public static string EnCode(string id) {

            char[] skey = Key.ToCharArray();
            char[] sid = id.ToCharArray();
            long skeyIndexCal = 1;
            int skeyLength = Key.Length;
            int indexCounter = 0;

            foreach (char item in sid) {
                // The weight is |13 - (i + 5)| for the 13-character Key, clamped to at least 1.
                // For id "a": 1 + 97 * 97 * 8 = 75273.
                skeyIndexCal
                    += item
                        * (item
                                * Math.Max(
                                    Math.Abs(skeyLength - (indexCounter + 5))
                                    , 1)
                            );
                indexCounter++;
                // The shift multiplies by four, so "a" ends at 301092. For long ids, bits leave
                // the 64-bit value and it can become negative, in which case its text starts with
                // '-'.
                skeyIndexCal <<= 2;
            }

            char[] sIdCal = skeyIndexCal.ToString().ToCharArray();
            int maxlength = Math.Max(sIdCal.Length, skey.Length);
            char[] arrykey = new char[maxlength];
            char[] arryid = new char[maxlength];

            int[] tmpnum = new int[maxlength];
            string[] tmpHex = new string[maxlength];

            // Both arrays are padded on the left with '\0'. For "a", the six digits fill the last
            // six of 13 slots, so the first seven XORs return the Key characters unchanged.
            Array.Copy(skey, 0, arrykey, maxlength - skey.Length, skey.Length);
            Array.Copy(sIdCal, 0, arryid, maxlength - sIdCal.Length, sIdCal.Length);

            for (int i = 0; i < maxlength; i++) {
                tmpnum[i] = arrykey[i] ^ arryid[i];
                // "X" writes no leading zero, so values below 16 give a single digit and the
                // output length varies.
                tmpHex[i] = tmpnum[i].ToString("X");
            }

            string str = string.Concat(tmpHex);

            return str;
        }

        /// <summary>
        /// 암호화 알고리즘 구현
        /// </summary>
        /// <param name="key">암호화 대상 키</param>
        /// <param name="id">암호화 대상 아이디</param>
        public static string EnCode(string key, string id) {

            // The key's length also sets the position weights, so the same id gives a different
            // sum under a key of a different length.
            char[] skey = key.ToCharArray();
            char[] sid = id.ToCharArray();
            long skeyIndexCal = 1;
            int skeyLength = key.Length;
            int indexCounter = 0;

            foreach (char item in sid) {
                skeyIndexCal
                    += item
                        * (item
                                * Math.Max(
                                    Math.Abs(skeyLength - (indexCounter + 5))
                                    , 1)
                            );
                indexCounter++;
                skeyIndexCal <<= 2;
            }

            char[] sIdCal = skeyIndexCal.ToString().ToCharArray();
            int maxlength = Math.Max(sIdCal.Length, skey.Length);
            char[] arrykey = new char[maxlength];
            char[] arryid = new char[maxlength];

            int[] tmpnum = new int[maxlength];
            string[] tmpHex = new string[maxlength];

            Array.Copy(skey, 0, arrykey, maxlength - skey.Length, skey.Length);
            Array.Copy(sIdCal, 0, arryid, maxlength - sIdCal.Length, sIdCal.Length);

            for (int i = 0; i < maxlength; i++) {
                tmpnum[i] = arrykey[i] ^ arryid[i];
                tmpHex[i] = tmpnum[i].ToString("X");
            }

            string str = string.Concat(tmpHex);

            return str;
        }
    }
}
