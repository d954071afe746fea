<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
	<xsl:output method="xml" omit-xml-declaration="yes" />
	<xsl:template match="/DivisionList">
		<Stations><xsl:for-each select="Division"><Station><xsl:value-of select="@DisplayName" /></Station></xsl:for-each></Stations>
	</xsl:template>
</xsl:stylesheet>
