Imports System.Text

Public Class clsCommonVB

    ''' <summary>
    ''' 한글 코드페이지(949) 기준 문자열 길이 (한글 2, 영문 1)
    ''' </summary>
    Public Shared Function LengthH(ByVal rsVal As String) As Integer
        Return Encoding.GetEncoding(949).GetByteCount(rsVal)
    End Function

End Class
