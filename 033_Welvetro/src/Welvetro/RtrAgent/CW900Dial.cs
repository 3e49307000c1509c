/*
 * Reads a router's web pages and turns the matching lines into connection state in the inherited
 * CSpeedPortDial fields. InitialCheck and OnlineCheck both call doCardDial. For InitialCheck, it
 * first scans a page for the provider character and may stop with 304, then parses firmware from
 * the status page. Each status line is buffered in an ArrayList, matched against resource strings
 * and handed to a parser with the line index passed by ref. That way, lines a parser reads ahead
 * are skipped by the main loop. Exceptions from any step end in errorHandler.
 */
using System;
using System.IO;
using System.Collections;
using RouterConfigs;

namespace Welvetro.RtrAgent
{
    public sealed class CW900Dial : CSpeedPortDial, IDisposable
    {
        /// <summary>
        /// Defaults remain whenever parsing finds no matching text: provider flag off, not
        /// connected, UNKNOWN status.
        /// </summary>
        public CW900Dial( WebUIHost host )
            : base( host )
        {
            m_bIsTOnlineProvider = false;
            m_bIsWANConnected = false;
            m_eInetStatus = EINETSTATE.UNKNOWN;
        }

        /// <summary>
        /// Releases nothing; it exists for Dispose(bool).
        /// </summary>
        private void releaseResources()
        {
        }

        /// <summary>
        /// Returns 0 on success, 304 from the provider-page exit, or errorHandler's result;
        /// firmware is parsed only on this path.
        /// </summary>
        override public int InitialCheck( string strRouterAddr )
        {
            int nRet = doCardDial( strRouterAddr, true );
            return nRet;
        }

        /// <summary>
        /// Skips the provider page and firmware, so those keep values from earlier calls.
        /// </summary>
        override public int OnlineCheck( string strRouterAddr )
        {
            int nRet = doCardDial( strRouterAddr, false );
            return nRet;
        }


        private int doCardDial( string szRouterAddress, bool bInitialCheck )
        {
            Ouput.WriteLine( string.Format( ResourceStrings.ak( 13089 ) ) );

            try
            {
                string strLogUrl;
                string strLine = null;
                ArrayList oLines = null;
                int nLine;
                int nNum;
                TextReader inStream;

                string strBuf;
                int nEndIdx;

                if ( bInitialCheck )
                {
                    strLogUrl = szRouterAddress + ResourceStrings.ak( 12047 );

                    inStream = m_WebUIHost.getWebPage( strLogUrl );
                    // The page is buffered so the parsers can step forward by index through the
                    // following lines.
                    oLines = new ArrayList( 100 );

                    while ( null != ( strLine = inStream.ReadLine() ) )
                        oLines.Add( strLine );

                    // nLine already points one past the line under test, which is the position a
                    // parser receives by ref.
                    for ( nLine = 0; nLine < oLines.Count; )
                    {
                        nNum = nLine++;
                        strBuf = oLines[nNum] as string; // avoid System.InvalidCastException

                        if ( null == strBuf )
                            break;

                        // Lines under two characters are skipped before [0] and [1] are read; a
                        // '/' in either spot skips the line too.
                        if ( 2 > strBuf.Length )
                            continue;

                        if ( '/' == strBuf[0] )
                            continue;

                        if ( '/' == strBuf[1] )
                            continue;

                        nEndIdx = strBuf.IndexOf( ResourceStrings.ak( 12128 ) );

                        if ( -1 != nEndIdx )
                        {
                            checkController( strBuf, nEndIdx );
                            continue;
                        }

                        nEndIdx = strBuf.IndexOf( ResourceStrings.ak( 12159 ) );

                        if ( -1 == nEndIdx )
                            continue;

                        // A 12159 line lacking the 7164 text returns 304 immediately, and the
                        // status page is not fetched.
                        if ( -1 == strBuf.IndexOf( ResourceStrings.ak( 7164 ) ) )
                            return 304;
                    }
                }

                strLogUrl = szRouterAddress + ResourceStrings.ak( 12190 );
                inStream = m_WebUIHost.getWebPage( strLogUrl );

                oLines = new ArrayList( 100 );

                while ( null != ( strLine = inStream.ReadLine() ) )
                    oLines.Add( strLine );

                // Cleared so that a status from a previous check cannot survive, because the
                // parsers set it only on a match.
                m_eInetStatus = EINETSTATE.UNKNOWN;

                for ( nLine = 0; nLine < oLines.Count; )
                {
                    nNum = nLine++;
                    strBuf = oLines[nNum] as string;

                    if ( null == strBuf )   // avoid System.InvalidCastException
                        break;

                    if ( 2 > strBuf.Length )
                        continue;

                    if ( '/' == strBuf[0] )
                        continue;

                    if ( '/' == strBuf[1] )
                        continue;

                    if ( bInitialCheck )
                    {
                        nEndIdx = strBuf.IndexOf( ResourceStrings.ak( 12279 ) );

                        if ( -1 != nEndIdx )
                        {
                            parseFirmware( oLines, ref nLine, strBuf );
                            continue;
                        }
                    }

                    // The first matching text decides the parser, since each branch continues to
                    // the next line.
                    nEndIdx = strBuf.IndexOf( ResourceStrings.ak( 12314 ) );

                    if ( -1 != nEndIdx )
                    {
                        parseLineState( oLines, ref nLine, strBuf );
                        continue;
                    }

                    nEndIdx = strBuf.IndexOf( ResourceStrings.ak( 12367 ) );

                    if ( -1 != nEndIdx )
                    {
                        parseWanState( oLines, ref nLine, strBuf );
                        continue;
                    }

                    nEndIdx = strBuf.IndexOf( ResourceStrings.ak( 12400 ) );

                    if ( -1 != nEndIdx )
                    {
                        parseWanState( oLines, ref nLine, strBuf );
                        continue;
                    }

                    nEndIdx = strBuf.IndexOf( ResourceStrings.ak( 12435 ) );

                    if ( -1 != nEndIdx )
                    {
                        parseDslStatus( oLines, ref nLine, strBuf, nEndIdx );
                        continue;
                    }

                    nEndIdx = strBuf.IndexOf( ResourceStrings.ak( 12498 ) );

                    if ( -1 != nEndIdx )
                        parseBitRates( oLines, ref nLine, strBuf, nEndIdx );
                }
            }
            catch ( Exception e )
            {
                // Any failure, including one thrown inside a parser, returns errorHandler's
                // result, and the closing message is not written.
                return errorHandler( e );
            }

            Ouput.WriteLine( string.Format( ResourceStrings.ak( 13112 ) ) );
            return 0;
        }


        /// <summary>
        /// Makes two separate attempts, each a do/while(false) that breaks out on a failed step. A
        /// successful second attempt replaces the first result.
        /// </summary>
        private int parseFirmware( ArrayList oLines, ref int nCurIdx, string strBuf )
        {
            int nEndIdx;
            string buf;
            int nTmpIdx;

            do
            {
                nEndIdx = strBuf.IndexOf( ResourceStrings.ak( 12548 ) );

                if ( -1 == nEndIdx )
                    break;

                // The test uses the marker line, but the firmware is read from the line after it,
                // and the index moves on.
                buf = oLines[nCurIdx++] as string;

                if ( null == buf )
                    break;

                nEndIdx = buf.IndexOf( ResourceStrings.ak( 12593 ) );

                if ( -1 == nEndIdx )
                    break;

                // The value begins 4 characters after the start of the 12593 match and ends at the
                // next 12602 match.
                nEndIdx += 4;

                nTmpIdx = buf.IndexOf( ResourceStrings.ak( 12602 ), nEndIdx );

                if ( -1 == nTmpIdx )
                    break;

                m_strFirmware = buf.Substring( nEndIdx, nTmpIdx - nEndIdx );
                Ouput.WriteLine( string.Format( ResourceStrings.ak( 13135 ), m_strFirmware ) );
            }
            while ( false );

            do
            {
                nEndIdx = strBuf.IndexOf( ResourceStrings.ak( 12613 ), 0 );

                if ( -1 == nEndIdx )
                    break;

                // Reads two lines and uses the second; both reads advance the shared index.
                buf = oLines[nCurIdx++] as string;

                if ( null == buf )
                    break;

                buf = oLines[nCurIdx++] as string;

                if ( null == buf )
                    break;

                nEndIdx = buf.IndexOf( ResourceStrings.ak( 12660 ) );

                if ( -1 == nEndIdx )
                    break;

                // The value begins 19 characters past the 12660 match. It is then cut at its first
                // 12712 match, or kept whole without one.
                nEndIdx += 19;
                nTmpIdx = buf.IndexOf( ResourceStrings.ak( 12699 ), nEndIdx );

                if ( -1 == nTmpIdx )
                    break;

                m_strFirmware = buf.Substring( nEndIdx, nTmpIdx - nEndIdx );

                nTmpIdx = m_strFirmware.IndexOf( ResourceStrings.ak( 12712 ) );

                if ( -1 == nTmpIdx )
                    break;

                m_strFirmware = m_strFirmware.Substring( 0, nTmpIdx );
            }
            while ( false );

            return 1;
        }

        /// <summary>
        /// Two post-increment reads use the second line after the marker. With the marker at 10, it
        /// reads 11 and 12, and nLine resumes at 13.
        /// </summary>
        private int parseLineState( ArrayList oLines, ref int nCurIdx, string strBuf )
        {
            string buf;
            int nIdx;

            do
            {
                buf = oLines[nCurIdx++] as string; // avoid System.InvalidCastException

                if ( null == buf )
                    break;

                buf = oLines[nCurIdx++] as string; // avoid System.InvalidCastException

                if ( null == buf )
                    break;

                nIdx = buf.IndexOf( ResourceStrings.ak( 12849 ) );

                if ( -1 == nIdx )
                    break;

                nIdx += 5;
                // One character 5 past the match is read as a digit. A non-digit throws to
                // doCardDial; code 4 or codes above 5 change nothing.
                int eInetStat = Convert.ToInt32( buf.Substring( nIdx, 1 ) );

                switch ( eInetStat )
                {
                    case 0:
                        m_eInetStatus = EINETSTATE.NOACCESSDATA;
                        break;
                    case 1:
                        m_eInetStatus = EINETSTATE.NOACCESSDATA;
                        break;
                    case 2:
                        m_eInetStatus = EINETSTATE.NODSLACCESS;
                        break;
                    case 3:
                        m_eInetStatus = EINETSTATE.INETOFFLINE;
                        break;
                    case 5:
                        m_eInetStatus = EINETSTATE.INETCONNECTED;
                        break;
                }
            }
            while ( false );

            return 1;
        }

        private int parseWanState( ArrayList oLines, ref int nCurIdx, string strBuf )
        {
            int nEndIdx;
            int nLoops = 4;
            int nAdjust = 10;

            m_bIsWANConnected = false;

            while ( nCurIdx < oLines.Count )
            {
                string strTmp = oLines[nCurIdx++] as string; // avoid System.InvalidCastException

                --nLoops;
                --nAdjust;

                // Only lines passing the '/' filter, and read after nLoops goes negative, are
                // tested.
                if ( 2 <= strTmp.Length && '/' != strTmp[0] && '/' != strTmp[1] && 0 > nLoops )
                {
                    // The first of these four texts found sets the status and breaks, so their
                    // order sets the priority.
                    nEndIdx = strTmp.IndexOf( ResourceStrings.ak( 12860 ) );

                    if ( -1 != nEndIdx )
                    {
                        m_eInetStatus = EINETSTATE.NODSLACCESS;
                        break;
                    }

                    nEndIdx = strTmp.IndexOf( ResourceStrings.ak( 12887 ) );

                    if ( -1 != nEndIdx )
                    {
                        m_eInetStatus = EINETSTATE.NODSLACCESS;
                        break;
                    }

                    nEndIdx = strTmp.IndexOf( ResourceStrings.ak( 12924 ) );

                    if ( -1 != nEndIdx )
                    {
                        m_eInetStatus = EINETSTATE.INETOFFLINE;
                        break;
                    }

                    nEndIdx = strTmp.IndexOf( ResourceStrings.ak( 12963 ), 0 );

                    if ( -1 != nEndIdx )
                    {
                        m_eInetStatus = EINETSTATE.NOACCESSDATA;
                        break;
                    }

                    // A connection match sets the flag and address without breaking, so later
                    // lines in the window can still change them.
                    nEndIdx = strTmp.IndexOf( ResourceStrings.ak( 13000 ) );

                    if ( -1 != nEndIdx )
                    {
                        m_bIsWANConnected = true;

                        // The address runs from 7 past the match to the next 12602 match, or to
                        // the end of the line.
                        nEndIdx += 7;

                        // start of WAN IP addr + some character(s)
                        int nEnd = strTmp.IndexOf( ResourceStrings.ak( 12602 ), nEndIdx );

                        if ( -1 != nEnd )
                            m_strWANIpAddr = strTmp.Substring( nEndIdx, nEnd - nEndIdx );
                        else
                            m_strWANIpAddr = strTmp.Substring( nEndIdx );
                    }
                }

                if ( 0 > nAdjust )
                    break;
            }

            return 1;
        }


        private int parseDslStatus( ArrayList oLines, ref int nCurIdx, string strBuf, int nEndIdx )
        {
            int nLoops = 2;
            int nAdjust = 6;

            m_bIsWANConnected = false;

            while ( true )
            {
                string strTmp = oLines[nCurIdx++] as string; // avoid System.InvalidCastException

                if ( null == strTmp )
                    break;

                --nLoops;
                --nAdjust;

                if ( 1 < strTmp.Length && '/' != strTmp[0] && '/' != strTmp[1] && 0 > nLoops )
                {
                    // Only two status texts are checked here, and either one ends the scan.
                    nEndIdx = strTmp.IndexOf( ResourceStrings.ak( 12887 ) );

                    if ( -1 != nEndIdx )
                    {
                        m_eInetStatus = EINETSTATE.NODSLACCESS;
                        break;
                    }

                    nEndIdx = strTmp.IndexOf( ResourceStrings.ak( 12924 ) );

                    if ( -1 != nEndIdx )
                    {
                        m_eInetStatus = EINETSTATE.INETOFFLINE;
                        break;
                    }

                    nEndIdx = strTmp.IndexOf( ResourceStrings.ak( 13000 ) );

                    // A connection match does not stop the scan; a later status text still breaks
                    // and sets m_eInetStatus.
                    if ( -1 != nEndIdx )
                    {
                        m_bIsWANConnected = true;

                        nEndIdx += 7;

                        // start of WAN IP addr + some character(s)
                        int nEnd = strTmp.IndexOf( ResourceStrings.ak( 12602 ), nEndIdx );

                        if ( -1 != nEnd )
                            m_strWANIpAddr = strTmp.Substring( nEndIdx, nEnd - nEndIdx );
                        else
                            m_strWANIpAddr = strTmp.Substring( nEndIdx );
                    }
                }

                if ( 0 > nAdjust )
                    break;
            }

            return 1;
        }


        /// <summary>
        /// One character after the 12128 match, compared with the 13013 text, decides the provider
        /// flag. A match at the end of the line throws through Substring.
        /// </summary>
        private int checkController( string str, int nEndIdx )
        {
            nEndIdx += ResourceStrings.ak( 12128 ).Length;

            string controler = str.Substring( nEndIdx, 1 );

            if ( controler.Equals( ResourceStrings.ak( 13013 ) ) )
                m_bIsTOnlineProvider = true;
            else
                m_bIsTOnlineProvider = false;

            return 1;
        }



        /// <summary>
        /// nLoops 4 skips four lines. nAdjust 12 stops after the 13th read, and the extra read in
        /// each branch also counts.
        /// </summary>
        private int parseBitRates( ArrayList oLines, ref int nCurIdx, string strBuf, int nEndIdx )
        {
            int nLoops = 4;
            int nAdjust = 12;

            while ( true )
            {
                string strTmp = oLines[nCurIdx++] as string; // avoid System.InvalidCastException

                if ( null == strTmp )
                    break;

                --nLoops;
                --nAdjust;

                if ( 1 < strTmp.Length && '/' != strTmp[0] && '/' != strTmp[1] && 0 > nLoops )
                {
                    nEndIdx = strTmp.IndexOf( ResourceStrings.ak( 13016 ) );

                    if ( -1 != nEndIdx )
                    {
                        strTmp = oLines[nCurIdx++] as string; // avoid System.InvalidCastException
                        --nLoops;
                        --nAdjust;

                        // The downstream number is on the line after the 13016 match. It starts 4
                        // past 12593 and ends at 13047; without 13047 the old rate stays.
                        nEndIdx = strTmp.IndexOf( ResourceStrings.ak( 12593 ) );

                        nEndIdx += 4;
                        int nEnd = strTmp.IndexOf( ResourceStrings.ak( 13047 ), nEndIdx );

                        if ( -1 != nEnd )
                        {
                            string strValue = strTmp.Substring( nEndIdx, nEnd - nEndIdx );
                            m_lDownstreamBitRate = Convert.ToInt32( strValue );
                        }

                        // Resetting nLoops to 5 skips the next five lines before testing resumes,
                        // e.g. the sixth line after the value line.
                        nLoops = 5;
                        continue;
                    }

                    nEndIdx = strTmp.IndexOf( ResourceStrings.ak( 13062 ) );

                    if ( -1 != nEndIdx )
                    {
                        strTmp = oLines[nCurIdx++] as string; // avoid System.InvalidCastException
                        --nLoops;
                        --nAdjust;

                        // The upstream value uses the same layout, 4 past 12593 up to 13047, and
                        // goes to m_lUpstreamBitRate.
                        nEndIdx = strTmp.IndexOf( ResourceStrings.ak( 12593 ) );

                        nEndIdx += 4;
                        int nTmpIdx = strTmp.IndexOf( ResourceStrings.ak( 13047 ), nEndIdx );

                        if ( -1 != nTmpIdx )
                        {
                            string strValue = strTmp.Substring( nEndIdx, nTmpIdx - nEndIdx );
                            m_lUpstreamBitRate = Convert.ToInt32( strValue );
                        }

                        // continue skips the nAdjust test for this pass; the next pass decrements
                        // and tests it.
                        continue;
                    }
                }

                if ( 0 > nAdjust )
                    break;
            }

            return 1;
        }



        ///////////////////////////////////////////////////////////////////////////////
        /// Dispose pattern
        protected void Dispose( bool disposing )
        {
            // Reached with true only from Dispose(), which then calls releaseResources.
            if ( disposing )
                releaseResources();
        }

        ///////////////////////////////////////////////////////////////////////////////
        /// dispose now
        public void Dispose()
        {
            Dispose( true );
            // Stops the runtime from running a finalizer for this object after disposal.
            GC.SuppressFinalize( this );
        }

        ///////////////////////////////////////////////////////////////////////////////
    }
}
