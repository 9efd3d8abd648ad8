<?xml version="1.0" encoding="utf-8"?>
<rdf:RDF xmlns:rdf="http://www.w3.org/1999/02/22-rdf-syntax-ns#" xmlns="http://purl.org/rss/1.0/">
	<channel rdf:about="http://www.tech-critic.com/">
		<title>Tech-Critic</title>
		<link>http://www.tech-critic.com/</link>
	</channel>
	<item><title>Tech-Critic reviews the new laptops</title><link>http://www.tech-critic.com/1</link></item>
	<item><title>Graphics cards compared</title><link>http://www.tech-critic.com/2</link></item>
	<item><title>A week with a tablet</title><link>http://www.tech-critic.com/3</link></item>
	<item><title>Broadband prices fall again</title><link>http://www.tech-critic.com/4</link></item>
	<item><title>Five keyboards reviewed</title><link>http://www.tech-critic.com/5</link></item>
	<item><title>The quietest fans of the year</title><link>http://www.tech-critic.com/6</link></item>
	<item><title>Readers' letters</title><link>http://www.tech-critic.com/7</link></item>
</rdf:RDF>
