/*
 * Eight long stat fields. Within GameServer.ShareModel, the name Attribute resolves to this class
 * before System.Attribute.
 */
using System;

namespace GameServer.ShareModel
{
    public class Attribute
    {
        public long HP;
        public long ATC;
        public long INP;
        public long DEF;
        public long HIT;
        public long AGL;
        public long CRI;
        public long TGN;
    }
}
