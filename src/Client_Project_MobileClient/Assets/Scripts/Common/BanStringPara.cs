/*
 * Holds a plain pairing of an integer id with text content.
 */
using UnityEngine;
using System.Security;

namespace MobileClient
{
    public class BanString
    {
        public int id;
        public string content;
    }
}
