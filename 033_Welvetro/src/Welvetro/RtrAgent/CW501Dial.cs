/*
 * Queries a router's web pages for its connection state and stores the results in fields inherited
 * from CSpeedPortDial. InitialCheck and OnlineCheck both call doCardDial. In the initial case,
 * doCardDial first scans one page to set the provider flag, and that scan can end the check early
 * with 304. It then buffers a status page into an ArrayList and matches each line against resource
 * strings. A matching line is passed to a parser that shares the line index by ref, so lines a
 * parser consumes are not scanned again by the main loop. Any exception ends the check through
 * errorHandler.
 */
using System;
using System.IO;
using System.Collections;
using RouterConfigs;

namespace Welvetro.RtrAgent
{
    public sealed class CW501Dial : CSpeedPortDial, IDisposable
    {
        /// <summary>
        /// Starts with the provider flag off, no WAN connection and UNKNOWN status, so these
        /// defaults stay if nothing is parsed.
        /// </summary>
        public CW501Dial( WebUIHost host )
            : base( host )
        {
            m_bIsTOnlineProvider = false;
            m_bIsWANConnected = false;
            m_eInetStatus = EINETSTATE.UNKNOWN;
        }

        /// <summary>
        /// Holds nothing to release; Dispose(bool) calls it only when disposing is true.
        /// </summary>
        private void releaseResources()
        {
        }

        /// <summary>
        /// Runs the full check: the provider page, then the status page with firmware parsing on.
        /// It returns 0 on success, 304 from the early exit, or errorHandler's result after an
        /// exception.
        /// </summary>
        override public int InitialCheck( string strRouterAddr )
        {
            int nRet = doCardDial( strRouterAddr, true );
            return nRet;
        }

        /// <summary>
        /// Reads only the status page, so the firmware and the provider flag keep whatever earlier
        /// calls set.
        /// </summary>
        override public int OnlineCheck( string strRouterAddr )
        {
            int nRet = doCardDial( strRouterAddr, false );
            return nRet;
        }


        /// <summary>
        /// bInitialCheck adds the provider-page pass and the firmware branch; the rest of the work
        /// is shared with OnlineCheck.
        /// </summary>
        private int doCardDial( string szRouterAddress, bool bInitialCheck )
        {
            Ouput.WriteLine( string.Format( ResourceStrings.ak( 13196 ) ) );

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
                    // The whole page is buffered first so the parsers can look ahead by index
                    // instead of reading the stream.
                    oLines = new ArrayList( 100 );

                    while ( null != ( strLine = inStream.ReadLine() ) )
                        oLines.Add( strLine );

                    // nLine is advanced at the top of each pass while nNum keeps the current
                    // index, so a parser that gets nLine by ref already points at the line after
                    // the marker.
                    for ( nLine = 0; nLine < oLines.Count; )
                    {
                        nNum = nLine++;
                        strBuf = oLines[nNum] as string;

                        if ( null == strBuf )
                            break;

                        // Short lines are skipped before [0] and [1] are read. A '/' in either of
                        // the first two positions also skips the line, e.g. "// x" or " /x".
                        if ( 2 > strBuf.Length )
                            continue;

                        if ( '/' == strBuf[0] )
                            continue;

                        if ( '/' == strBuf[1] )
                            continue;

                        // A line holding the 12128 text only sets the provider flag; no other test
                        // runs on it.
                        nEndIdx = strBuf.IndexOf( ResourceStrings.ak( 12128 ) );

                        if ( -1 != nEndIdx )
                        {
                            checkController( strBuf, nEndIdx );
                            continue;
                        }

                        nEndIdx = strBuf.IndexOf( ResourceStrings.ak( 12159 ) );

                        if ( -1 == nEndIdx )
                            continue;

                        // A line with the 12159 text but without the 13219 text ends the whole
                        // check with 304, before the status page is fetched.
                        if ( -1 == strBuf.IndexOf( ResourceStrings.ak( 13219 ) ) )
                            return 304;
                    }
                }

                strLogUrl = szRouterAddress + ResourceStrings.ak( 12190 );
                inStream = m_WebUIHost.getWebPage( strLogUrl );

                oLines = new ArrayList( 100 );

                while ( null != ( strLine = inStream.ReadLine() ) )
                    oLines.Add( strLine );

                // Reset so that a status from an earlier call is not carried over, because the
                // parsers assign it only on a match.
                m_eInetStatus = EINETSTATE.UNKNOWN;

                for ( nLine = 0; nLine < oLines.Count; )
                {
                    nNum = nLine++;
                    strBuf = oLines[nNum] as string; // avoid System.InvalidCastException

                    if ( null == strBuf )
                        break;

                    if ( 2 > strBuf.Length )
                        continue;

                    if ( '/' == strBuf[0] )
                        continue;

                    if ( '/' == strBuf[1] )
                        continue;

                    // Firmware is parsed only during InitialCheck.
                    if ( bInitialCheck )
                    {
                        nEndIdx = strBuf.IndexOf( ResourceStrings.ak( 12279 ) );

                        if ( -1 != nEndIdx )
                        {
                            parseFirmware( oLines, ref nLine, strBuf );
                            continue;
                        }
                    }

                    // Each branch ends with continue, so a line goes to the first parser whose
                    // text it holds, in this order.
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

                    // Both this text and the 12367 text lead to the same WAN parser.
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
                // Fetch, read and parse errors, including those raised inside the helper methods,
                // all end here, and the success message is not written.
                return errorHandler( e );
            }

            Ouput.WriteLine( string.Format( ResourceStrings.ak( 13252 ) ) );
            return 0;
        }


        /// <summary>
        /// Makes two separate attempts, each a do/while(false) where break abandons that attempt. A
        /// second attempt that succeeds overwrites what the first found.
        /// </summary>
        private int parseFirmware( ArrayList oLines, ref int nCurIdx, string strBuf )
        {
            int nEndIdx;
            string buf;
            int nTmpIdx;
            int nRetVal = 1;

            do
            {
                // The condition is tested on the marker line, but the value comes from the next
                // line, and the shared index moves past it.
                nEndIdx = strBuf.IndexOf( ResourceStrings.ak( 12548 ) );

                if ( -1 == nEndIdx )
                    break;

                buf = oLines[nCurIdx++] as string;

                if ( null == buf )
                    break;

                nEndIdx = buf.IndexOf( ResourceStrings.ak( 12593 ) );

                if ( -1 == nEndIdx )
                    break;

                // The firmware text starts 4 characters after the start of the 12593 match and
                // runs up to the next 12602 match.
                nEndIdx += 4;

                nTmpIdx = buf.IndexOf( ResourceStrings.ak( 12602 ), nEndIdx );

                if ( -1 == nTmpIdx )
                    break;

                m_strFirmware = buf.Substring( nEndIdx, nTmpIdx - nEndIdx );
            }
            while ( false );

            do
            {
                nEndIdx = strBuf.IndexOf( ResourceStrings.ak( 12613 ), 0 );

                if ( -1 == nEndIdx )
                    break;

                // The pre-increment skips a line. If the first block read index 11 (leaving 12),
                // this reads 13; if the first block broke before reading, it reads 12.
                buf = oLines[++nCurIdx] as string;

                if ( null == buf )
                    break;

                nEndIdx = buf.IndexOf( ResourceStrings.ak( 12660 ) );

                if ( -1 == nEndIdx )
                    break;

                // The text starts 19 characters past the match. It is then cut at its first 12712
                // match, or kept whole if there is none.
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

            return nRetVal;
        }

        /// <summary>
        /// Reads the second line after the marker. With the marker at index 10, nCurIdx arrives as
        /// 11 and the pre-increment reads 12.
        /// </summary>
        private int parseLineState( ArrayList oLines, ref int nCurIdx, string strBuf )
        {
            string buf;
            int nIdx;

            do
            {
                buf = oLines[++nCurIdx] as string;

                if ( null == buf )
                    break;

                nIdx = buf.IndexOf( ResourceStrings.ak( 12849 ) );

                if ( -1 == nIdx )
                    break;

                nIdx += 5;

                // Takes the one character 5 past the match as a number. A non-digit makes
                // Convert.ToInt32 throw, which doCardDial passes to errorHandler. Code 4 and codes
                // above 5 leave m_eInetStatus unchanged.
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

            // Cleared first, so only a match inside the window marks the WAN as connected.
            m_bIsWANConnected = false;

            while ( nCurIdx < oLines.Count )
            {
                string strTmp = oLines[nCurIdx++] as string; // avoid System.InvalidCastException

                if ( null == strTmp )
                    break;

                --nLoops;
                --nAdjust;

                // Applies the same short-line and '/' filter as doCardDial, and only once nLoops
                // is negative.
                if ( 2 <= strTmp.Length && '/' != strTmp[0] && '/' != strTmp[1] && 0 > nLoops )
                {
                    // The first of these four texts found sets the status and ends the scan, so
                    // their order decides between texts on the same line.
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

                    // A 13000 match does not end the scan, so a later line can still set a status
                    // or replace the address.
                    nEndIdx = strTmp.IndexOf( ResourceStrings.ak( 13000 ) );

                    if ( -1 != nEndIdx )
                    {
                        m_bIsWANConnected = true;

                        // The address starts 7 characters past the match and ends at the next
                        // 12602 match, or at the end of the line.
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
        /// Parses only the marker line and leaves nCurIdx where it was. The text from 4 past the
        /// 12593 match up to the next 12602 match is taken as strTable.
        /// </summary>
        private int parseDslStatus( ArrayList oLines, ref int nCurIdx, string strBuf, int nEndIdx )
        {
            int nEnd;

            do
            {
                // Moves past the whole 12435 match by its length, so the later search starts after
                // the marker.
                nEndIdx += ResourceStrings.ak( 12435 ).Length;
                nEnd = strBuf.IndexOf( ResourceStrings.ak( 12593 ), nEndIdx );

                if ( -1 == nEnd )
                    break;

                nEndIdx = nEnd + 4;
                nEnd = strBuf.IndexOf( ResourceStrings.ak( 12602 ), nEndIdx );

                if ( -1 == nEnd )
                    break;

                string strTable = strBuf.Substring( nEndIdx, nEnd - nEndIdx );

                // The connected flag depends only on whether strTable holds the 13000 text.
                m_bIsWANConnected = false;

                nEnd = strTable.IndexOf( ResourceStrings.ak( 13000 ) );

                if ( -1 != nEnd )
                    m_bIsWANConnected = true;

                if ( m_bIsWANConnected )
                {
                    // start of WAN IP addr + some character(s)
                    nEnd += 7;
                    int nEnd2 = strTable.IndexOf( ResourceStrings.ak( 12602 ), nEnd );

                    // Without an end text, the rest of strTable is used. The length test returns
                    // empty when the 7-character offset lies past the end, where Substring would
                    // throw.
                    if ( -1 != nEnd2 )
                        m_strWANIpAddr = strTable.Substring( nEnd, nEnd2 - nEnd );
                    else
                        m_strWANIpAddr = ( nEnd <= strTable.Length ) ? strTable.Substring( nEnd ) : string.Empty;
                }
                else
                {
                    // These checks do not break, so the last match wins: the 12924 text gives
                    // INETOFFLINE even when a NODSLACCESS text is also present.
                    nEnd = strTable.IndexOf( ResourceStrings.ak( 12860 ) );

                    if ( -1 != nEnd )
                        m_eInetStatus = EINETSTATE.NODSLACCESS;

                    nEnd = strTable.IndexOf( ResourceStrings.ak( 12887 ) );

                    if ( -1 != nEnd )
                        m_eInetStatus = EINETSTATE.NODSLACCESS;

                    nEnd = strTable.IndexOf( ResourceStrings.ak( 12924 ) );

                    if ( -1 != nEnd )
                        m_eInetStatus = EINETSTATE.INETOFFLINE;
                }
            }
            while ( false );

            return 1;
        }

        /// <summary>
        /// Compares the one character right after the 12128 match with the 13013 text. If the match
        /// ends the line, Substring throws and doCardDial handles it.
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
        /// nLoops 2 skips the first two lines after the marker. nAdjust 12 stops the scan after the
        /// 13th read, and the extra reads inside the branches count against both.
        /// </summary>
        private int parseBitRates( ArrayList oLines, ref int nCurIdx, string strBuf, int nEndIdx )
        {
            int nLoops = 2;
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

                        // Handles two layouts. If the next line holds 13275, the number starts 4
                        // past 12593 on it; otherwise one more line is read and the number starts
                        // 8 past 13286.
                        if ( -1 != strTmp.IndexOf( ResourceStrings.ak( 13275 ) ) )
                        {
                            nEndIdx = strTmp.IndexOf( ResourceStrings.ak( 12593 ) );
                            nEndIdx += 4;
                        }
                        else
                        {
                            strTmp = oLines[nCurIdx++] as string; // avoid System.InvalidCastException
                            --nLoops;
                            --nAdjust;

                            nEndIdx = strTmp.IndexOf( ResourceStrings.ak( 13286 ) );
                            nEndIdx += 8;
                        }

                        // The digits end at the 13047 text. Without that text the rate keeps its
                        // old value; non-numeric text makes Convert.ToInt32 throw.
                        int nEnd = strTmp.IndexOf( ResourceStrings.ak( 13047 ), nEndIdx );

                        if ( -1 != nEnd )
                        {
                            string strValue = strTmp.Substring( nEndIdx, nEnd - nEndIdx );
                            m_lDownstreamBitRate = Convert.ToInt32( strValue );
                        }

                        // continue skips the nAdjust test for this pass; the next pass decrements
                        // and tests it.
                        continue;
                    }

                    // Upstream uses the same two layouts and writes to m_lUpstreamBitRate.
                    nEndIdx = strTmp.IndexOf( ResourceStrings.ak( 13062 ) );

                    if ( -1 != nEndIdx )
                    {
                        strTmp = oLines[nCurIdx++] as string; // avoid System.InvalidCastException
                        --nLoops;
                        --nAdjust;

                        if ( -1 != strTmp.IndexOf( ResourceStrings.ak( 13275 ) ) )
                        {
                            nEndIdx = strTmp.IndexOf( ResourceStrings.ak( 12593 ) );
                            nEndIdx += 4;
                        }
                        else
                        {
                            strTmp = oLines[nCurIdx++] as string; // avoid System.InvalidCastException
                            --nLoops;
                            --nAdjust;

                            nEndIdx = strTmp.IndexOf( ResourceStrings.ak( 13286 ) );
                            nEndIdx += 8;
                        }

                        int nEnd = strTmp.IndexOf( ResourceStrings.ak( 13047 ), nEndIdx );

                        if ( -1 != nEnd )
                        {
                            string strValue = strTmp.Substring( nEndIdx, nEnd - nEndIdx );
                            m_lUpstreamBitRate = Convert.ToInt32( strValue );
                        }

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
            // Dispose() calls this with true. No other caller appears here, so releaseResources
            // runs only through Dispose().
            if ( disposing )
                releaseResources();
        }

        ///////////////////////////////////////////////////////////////////////////////
        /// dispose now
        public void Dispose()
        {
            Dispose( true );
            // Tells the runtime not to run a finalizer for this object once it has been disposed.
            GC.SuppressFinalize( this );
        }

        ///////////////////////////////////////////////////////////////////////////////
    }
}
